/*
 * Records a last sync date for each string key.
 */
using SQLite;

namespace bravivan.mobile.data.Database.Model;

public class SyncLogDbModel
{
    [PrimaryKey]
    public string SyncKey { get; set; }
    public DateTime LastSyncDate { get; set; }
}
