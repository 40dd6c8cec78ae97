/*
 * Declares storage for a user's unit record: creation with optional unit ids, lookup by user id,
 * offline and pending lists, and pending-flag and upload updates.
 */
using bravivan.mobile.data.Database.Model;

namespace bravivan.mobile.data;

public interface IUserUnitDatabaseService
{
    #region Create
    /// <summary>
    /// Either unit id may be null.
    /// </summary>
    Task<UserUnitDbModel> CreateAsync(Guid userId, Guid? cloudUserId, int? massUnitId, int? lengthUnitId);
    #endregion

    #region Delete
    /// <summary>
    /// Unlike the lookups and updates, this takes no id.
    /// </summary>
    Task DeleteAsync();
    Task DeleteAllAsync();
    #endregion

    #region Read
    Task<UserUnitDbModel> GetByUserIdAsync(Guid userId);
    Task<List<UserUnitDbModel>> GetOfflineRecordsAsync();
    Task<List<UserUnitDbModel>> GetPendingUpdatesAsync();
    #endregion

    #region Update
    Task<UserUnitDbModel> UpdatePendingStatusAsync(Guid userUnitId, bool pendingUpdate);
    /// <summary>
    /// Takes the cloud user id alongside the record id.
    /// </summary>
    Task UpdateToUploadedAsync(Guid userUnitId, Guid cloudUserId);
    #endregion
}
