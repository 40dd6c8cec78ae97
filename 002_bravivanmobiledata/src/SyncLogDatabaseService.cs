using bravivan.mobile.data.Database;
using bravivan.mobile.data.Database.Model;
using Microsoft.EntityFrameworkCore;

namespace bravivan.mobile.data;

/// <summary>
/// Provides methods for managing sync log entries in the database.
/// </summary>
public class SyncLogDatabaseService : ISyncLogDatabaseService
{
    private readonly MobileDbContext _dbcontext;

    public SyncLogDatabaseService(MobileDbContext dbcontext)
    {
        _dbcontext = dbcontext;
    }

    /// <summary>
    /// Creates a new sync log entry or updates an existing one.
    /// </summary>
    /// <param name="syncKey">The unique key identifying the sync log entry.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public async Task CreateAsync(string syncKey)
    {
        // Keeps at most one row per key through this method: an existing row only has its
        // timestamp moved forward, so calling it again never adds a duplicate.
        SyncLogDbModel? item = await _dbcontext.SyncLog.FirstOrDefaultAsync(m => m.SyncKey == syncKey);
        if (item == null)
        {
            item = new()
            {
                SyncKey       = syncKey,
                LastSyncDate = DateTime.UtcNow
            };
            await _dbcontext.SyncLog.AddAsync(item);
        }
        else
        {
            item.LastSyncDate = DateTime.UtcNow;
        }
        await _dbcontext.SaveChangesAsync();
    }

    /// <summary>
    /// Deletes a sync log entry by its unique key.
    /// </summary>
    /// <param name="syncKey">The unique key identifying the sync log entry to delete.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public async Task DeleteAsync(string syncKey)
    {
        // Removes every row with the key, not only the first, so any duplicates added some other
        // way are cleared too. An unknown key deletes nothing and still saves.
        List<SyncLogDbModel> items = await _dbcontext.SyncLog.Where(m => m.SyncKey == syncKey)
                                                  .ToListAsync();
        _dbcontext.SyncLog.RemoveRange(items);
        await _dbcontext.SaveChangesAsync();
    }

    /// <summary>
    /// Retrieves a sync log entry by its unique key.
    /// </summary>
    /// <param name="syncKey">The unique key identifying the sync log entry.</param>
    /// <returns>A task that represents the asynchronous operation, containing the requested <see cref="SyncLogDbModel"/> or <see langword="null"/> if not found.</returns>
    public async Task<SyncLogDbModel?> GetAsync(string syncKey)
    {
        // Null means this key has never been synced or has been deleted.
        return await _dbcontext.SyncLog.FirstOrDefaultAsync(m => m.SyncKey == syncKey);
    }

    /// <summary>
    /// Deletes all sync log entries from the database.
    /// </summary>
    /// <returns>A task that represents the asynchronous operation.</returns>
    public async Task DeleteAllAsync()
    {
        List<SyncLogDbModel> items = await _dbcontext.SyncLog.ToListAsync();
        _dbcontext.SyncLog.RemoveRange(items);
        await _dbcontext.SaveChangesAsync();
    }
}
