using System.Threading.Tasks;
using bravivan.mobile.data.Database.Model;

namespace bravivan.mobile.data;
/// <summary>
/// to create sync log to store new latest reading data for different user
/// </summary>
public interface ISyncLogDatabaseService
{
    Task CreateAsync(string syncKey);
    Task DeleteAsync(string syncKey);
    /// <summary>
    /// The result is nullable, so callers must handle a key with no stored log.
    /// </summary>
    Task<SyncLogDbModel?> GetAsync(string syncKey);
    Task DeleteAllAsync();
}

/// <summary>
/// The backing type is byte, while the sync-log methods take string keys.
/// </summary>
public enum SyncKeyEnum : byte
{
    Licence = 0,
}
