/*
 * Declares operations on stored user records: one creation call, deletion of all records, list
 * queries for users needing some upload or download step, and updates to profile fields, password,
 * photo and per-area status flags. Most update members return the resulting UserDbModel, but
 * UpdateCloudUserIdAsync, UpdateLocalizationCultureIdAsync and UpdateDownloadStatusAsync return no
 * value. Several members, such as SetPasswordAsync, UpdateUserAsync and UpdatePhotoAsync, take no
 * user id, so the implementation decides which record they act on.
 */
using bravivan.mobile.data.Database.Model;

namespace bravivan.mobile.data;

public interface IUserDatabaseService
{
    #region Create

    /// <summary>
    /// Email and password are passed as byte arrays, while names stay strings. Only cloudUserId is
    /// nullable, not userId.
    /// </summary>
    Task<UserDbModel> CreateAsync(
        byte[] email,
        byte[] password,
        string firstName,
        string lastName,
        DateTime dateOfBirth,
        int gender,
        Guid userId,
        Guid? cloudUserId,
        bool pendingUpdate,
        bool isScanDownloaded,
        bool isGoalDownloaded,
        bool isLocationDownloaded,
        bool isContactDownloaded,
        string timeZoneId,
        string localizationCultureId,
        bool isUnitDownloaded,
        float? height,
        bool? isAthletic,
        float? clothesWeight, bool pendingPhysiqueDetailUpdate,
        bool pendingPasswordUpdate,
        string roles);
    #endregion

    #region Delete
    Task DeleteAllAsync();
    #endregion

    #region Read
    /// <summary>
    /// These list queries take no arguments, so the rules for selecting users sit wholly in the
    /// implementation.
    /// </summary>
    Task<List<UserDbModel>> GetNewUsersAsync();
    Task<List<UserDbModel>> GetOfflineRecordsAsync();
    Task<List<UserDbModel>> GetPendingPasswordUpdatesAsync();
    Task<List<UserDbModel>> GetPendingPhysiqueDetailUpdatesAsync();
    Task<List<UserDbModel>> GetPendingUpdatesAsync();
    Task<UserDbModel> GetUserByIdAsync(Guid userId);
    /// <summary>
    /// Each GetUserFor...DownloadAsync matches by name an is...Downloaded flag that CreateAsync
    /// sets and that the matching Update...StatusAsync method changes.
    /// </summary>
    Task<List<UserDbModel>> GetUserForContactDownloadAsync();
    Task<List<UserDbModel>> GetUserForGoalDownloadAsync();
    Task<List<UserDbModel>> GetUserForLocationDownloadAsync();
    Task<List<UserDbModel>> GetUserForScanDownloadAsync();
    Task<List<UserDbModel>> GetUserForUnitDownloadAsync();
    #endregion

    #region Update
    /// <summary>
    /// The password comes as bytes, as in CreateAsync, together with a pendingUpdate flag.
    /// </summary>
    Task<UserDbModel> SetPasswordAsync(byte[] password, bool pendingUpdate);
    /// <summary>
    /// pendingPasswordUpdate comes right after pendingUpdate here, whereas in CreateAsync it
    /// follows pendingPhysiqueDetailUpdate; no userId or cloudUserId is taken.
    /// </summary>
    Task<UserDbModel> UpdateByEmailAsync(byte[] email, byte[] password, string firstName, string lastName, DateTime dateOfBirth, int gender, bool pendingUpdate, bool pendingPasswordUpdate, bool isScanDownloaded, bool isGoalDownloaded, bool isLocationDownloaded, bool isContactDownloaded, string timeZoneId, string localizationCultureId, bool isUnitDownloaded, float? height, bool? isAthletic, float? clothesWeight, bool pendingPhysiqueDetailUpdate, string roles);
    Task<UserDbModel> UpdateUserAsync(string firstName, string lastName, DateTime dateOfBirth, int gender, bool pendingUpdate);
    Task UpdateCloudUserIdAsync(Guid userId, Guid cloudUserId);
    Task<UserDbModel> UpdateContactStatusAsync(Guid userId, bool isContactDownloaded);
    Task<UserDbModel> UpdateGoalStatusAsync(Guid userId, bool isGoalDownloaded);
    Task<UserDbModel> UpdateLocationStatusAsync(Guid userId, bool isLocationDownloaded);
    /// <summary>
    /// Takes only the flag, unlike UpdatePendingStatusAsync, which also takes a userId.
    /// </summary>
    Task<UserDbModel> UpdatePendingPasswordStatusAsync(bool pendingUpdate);
    Task<UserDbModel> UpdatePendingStatusAsync(Guid userId, bool pendingUpdate);
    /// <summary>
    /// isAthletic comes after clothesWeight here rather than before it as in CreateAsync.
    /// </summary>
    Task<UserDbModel> UpdatePhysiqueDetailAsync(Guid userId, float? height, float? clothesWeight, bool? isAthletic);
    Task<UserDbModel> UpdateScanStatusAsync(Guid userId, bool isScanDownloaded);
    Task<UserDbModel> UpdateUnitStatusAsync(Guid userId, bool isUnitDownloaded);
    Task UpdateLocalizationCultureIdAsync(Guid userId, string localizationCultureId);
    /// <summary>
    /// Takes only a userId and no flag value, unlike the per-area status updates.
    /// </summary>
    Task UpdateDownloadStatusAsync(Guid userId);
    /// <summary>
    /// Sits in the Update region but takes no arguments and returns one user.
    /// </summary>
    Task<UserDbModel> GetUserAsync();

    /// <summary>
    /// Photo and thumbnail are both passed as byte arrays, without a user id.
    /// </summary>
    Task<UserDbModel> UpdatePhotoAsync(byte[] photo, byte[] thumbnail, bool pendingUpdate);
    Task<UserDbModel> UpdatePendingProfilePhotoStatusAsync(bool pendingUpdate);
    #endregion
}
