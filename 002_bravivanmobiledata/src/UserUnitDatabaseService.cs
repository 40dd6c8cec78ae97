/*
 * Keeps one mass and length unit choice per user in the local UserUnit table, with its sync state:
 * a null CloudUserId means not yet uploaded, and PendingUpdate marks an uploaded row changed
 * locally. CreateAsync inserts or changes the row by UserId; UpdateToUploadedAsync and
 * UpdatePendingStatusAsync then work by the UserUnitId of that row, and DeleteAsync clears rows
 * already in step with the server.
 */
using bravivan.mobile.data.Database;
using bravivan.mobile.data.Database.Model;
using Microsoft.EntityFrameworkCore;

namespace bravivan.mobile.data;

public class UserUnitDatabaseService : IUserUnitDatabaseService
{
    private readonly MobileDbContext _dbcontext;

    public UserUnitDatabaseService(MobileDbContext dbcontext)
    {
        _dbcontext = dbcontext;
    }

    /// <summary>
    /// Upserts the one unit choice per user; a new row starts without PendingUpdate.
    /// </summary>
    public async Task<UserUnitDbModel> CreateAsync(Guid userId, Guid? cloudUserId, int? massUnitId, int? lengthUnitId)
    {
        // When a row for the userId already exists, it keeps its UserUnitId and CloudUserId, and
        // the cloudUserId argument is ignored.
        var userUnit = await _dbcontext.UserUnit.FirstOrDefaultAsync(m => m.UserId == userId);

        if (userUnit is null)
        {
            // A fresh UserUnitId on each insert; the later status setters take it from the
            // returned row.
            userUnit = new UserUnitDbModel()
            {
                UserUnitId = Guid.NewGuid(),
                UserId = userId,
                CloudUserId = cloudUserId,
                MassUnitId = massUnitId,
                LengthUnitId = lengthUnitId
            };
            await _dbcontext.UserUnit.AddAsync(userUnit);
        }
        else
        {
            // Only a row already uploaded is flagged for re-upload, as for contacts.
            if (userUnit.CloudUserId.HasValue)
            {
                userUnit.PendingUpdate = true;
            }

            // Both ids are overwritten, so a null argument clears that unit.
            userUnit.MassUnitId = massUnitId;
            userUnit.LengthUnitId = lengthUnitId;
        }

        await _dbcontext.SaveChangesAsync();

        return userUnit;
    }

    /// <summary>
    /// Deletes only uploaded rows with no pending change, so unsynced edits survive.
    /// </summary>
    public async Task DeleteAsync()
    {
        var userUnits = await _dbcontext.UserUnit.Where(m => !m.PendingUpdate && m.CloudUserId.HasValue).ToListAsync();
        _dbcontext.UserUnit.RemoveRange(userUnits);
        await _dbcontext.SaveChangesAsync();
    }

    public async Task DeleteAllAsync()
    {
        var userUnits = await _dbcontext.UserUnit.ToListAsync();
        _dbcontext.UserUnit.RemoveRange(userUnits);
        await _dbcontext.SaveChangesAsync();
    }

    public Task<UserUnitDbModel> GetByUserIdAsync(Guid userId)
    {
        return _dbcontext.UserUnit.FirstOrDefaultAsync(m => m.UserId == userId);
    }

    public Task<List<UserUnitDbModel>> GetOfflineRecordsAsync()
    {
        // Rows never uploaded, whatever their PendingUpdate flag.
        return _dbcontext.UserUnit.Where(m => !m.CloudUserId.HasValue).ToListAsync();
    }

    public Task<List<UserUnitDbModel>> GetPendingUpdatesAsync()
    {
        return _dbcontext.UserUnit.Where(m => m.PendingUpdate && m.CloudUserId.HasValue).ToListAsync();
    }

    public async Task<UserUnitDbModel> UpdatePendingStatusAsync(Guid userUnitId, bool pendingUpdate)
    {
        var entity = await _dbcontext.UserUnit.FirstOrDefaultAsync(m => m.UserUnitId == userUnitId);

        if (entity is not null)
        {
            entity.PendingUpdate = pendingUpdate;
            await _dbcontext.SaveChangesAsync();
        }

        return entity;
    }

    /// <summary>
    /// No matching row means nothing happens; PendingUpdate is left as it was.
    /// </summary>
    public async Task UpdateToUploadedAsync(Guid userUnitId, Guid cloudUserId)
    {
        var entity = await _dbcontext.UserUnit.FirstOrDefaultAsync(m => m.UserUnitId == userUnitId);

        if (entity is not null)
        {
            entity.CloudUserId = cloudUserId;
            await _dbcontext.SaveChangesAsync();
        }
    }
}
