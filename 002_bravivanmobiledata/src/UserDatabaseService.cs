/*
 * Stores the app's user rows in the local EF Core MobileDbContext and tracks what still has to go
 * to or come from the server. A null CloudUserId marks a user not yet uploaded; once it is set,
 * the Pending flags mark local edits to upload and the Is…Downloaded flags mark data still to
 * fetch, and the list queries select rows by these. CreateAsync and UpdateByEmailAsync write the
 * whole profile through SetUser. The narrower setters go through UpdateAsync, which loads the
 * first row of a query (the table or ById), changes it in memory and saves.
 */
using bravivan.mobile.data.Database;
using bravivan.mobile.data.Database.Model;
using Microsoft.EntityFrameworkCore;

namespace bravivan.mobile.data;

/// <summary>
/// The local database holds the signed-in user; the methods without a userId act on that one row.
/// Email and password arrive already encrypted with EncryptionHelper.
/// </summary>
public class UserDatabaseService : IUserDatabaseService
{
    /// <summary>
    /// Updates rely on an entity loaded through this context being tracked by it: the change is
    /// made on the object and SaveChangesAsync writes it, with no explicit Update call.
    /// </summary>
    private readonly MobileDbContext _dbcontext;

    public UserDatabaseService(MobileDbContext dbcontext)
    {
        _dbcontext = dbcontext;
    }

    /// <summary>
    /// Adds a row without looking for one with the same UserId or email. Photo, Thumbnail,
    /// PendingPhotoUpdate and IsPhotoDownloaded are set neither here nor in SetUser, so they keep
    /// the model's initial values. Here pendingPasswordUpdate comes near the end, after
    /// pendingPhysiqueDetailUpdate, while UpdateByEmailAsync and SetUser take it right after
    /// pendingUpdate; positional callers must follow each order.
    /// </summary>
    public async Task<UserDbModel> CreateAsync(byte[] email, byte[] password, string firstName, string lastName,
        DateTime dateOfBirth, int gender, Guid userId, Guid? cloudUserId, bool pendingUpdate, bool isScanDownloaded,
        bool isGoalDownloaded, bool isLocationDownloaded, bool isContactDownloaded, string timeZoneId,
        string localizationCultureId, bool isUnitDownloaded, float? height, bool? isAthletic, float? clothesWeight,
        bool pendingPhysiqueDetailUpdate, bool pendingPasswordUpdate, string roles)
    {
        // UserId, CloudUserId and CreatedDate are set only here and not in SetUser, so an update
        // by email keeps the row's identity and upload state.
        var user = new UserDbModel()
        {
            UserId = userId,
            CloudUserId = cloudUserId,
            CreatedDate = DateTime.UtcNow,
        };
        SetUser(user, email, password, firstName, lastName, dateOfBirth, gender, pendingUpdate, pendingPasswordUpdate,
            isScanDownloaded, isGoalDownloaded, isLocationDownloaded, isContactDownloaded, timeZoneId,
            localizationCultureId, isUnitDownloaded, height, isAthletic, clothesWeight, pendingPhysiqueDetailUpdate, roles);
        // AddAsync only starts tracking the row; it reaches the database at the SaveChangesAsync
        // below, and the tracked object is what is returned.
        await _dbcontext.User.AddAsync(user);
        await _dbcontext.SaveChangesAsync();

        return user;
    }

    /// <summary>
    /// The encryption has a fixed key and IV, so the same email always gives the same bytes and
    /// the stored row is found by comparing them. Returns null when no user has the email.
    /// </summary>
    public async Task<UserDbModel> UpdateByEmailAsync(byte[] email, byte[] password, string firstName, string lastName,
        DateTime dateOfBirth, int gender, bool pendingUpdate, bool pendingPasswordUpdate, bool isScanDownloaded,
        bool isGoalDownloaded, bool isLocationDownloaded, bool isContactDownloaded, string timeZoneId,
        string localizationCultureId, bool isUnitDownloaded, float? height, bool? isAthletic, float? clothesWeight,
        bool pendingPhysiqueDetailUpdate, string roles)
    {
        // An email encrypted from different text, even with other letter case, gives other bytes
        // and no match.
        var user = await _dbcontext.User.FirstOrDefaultAsync(m => m.Email == email);

        // No match means no save and a null result; nothing is created here.
        if (user is not null)
        {
            SetUser(user, email, password, firstName, lastName, dateOfBirth, gender, pendingUpdate, pendingPasswordUpdate,
                isScanDownloaded, isGoalDownloaded, isLocationDownloaded, isContactDownloaded, timeZoneId,
                localizationCultureId, isUnitDownloaded, height, isAthletic, clothesWeight, pendingPhysiqueDetailUpdate, roles);
            await _dbcontext.SaveChangesAsync();
        }

        return user;
    }

    /// <summary>
    /// Copies every profile field, including the encrypted email and password, onto a new or loaded
    /// row; a new column written by both CreateAsync and UpdateByEmailAsync has to be added to this
    /// signature and to both callers.
    /// </summary>
    private static void SetUser(UserDbModel user, byte[] email, byte[] password, string firstName, string lastName,
        DateTime dateOfBirth, int gender, bool pendingUpdate, bool pendingPasswordUpdate, bool isScanDownloaded,
        bool isGoalDownloaded, bool isLocationDownloaded, bool isContactDownloaded, string timeZoneId,
        string localizationCultureId, bool isUnitDownloaded, float? height, bool? isAthletic, float? clothesWeight,
        bool pendingPhysiqueDetailUpdate, string roles)
    {
        user.Email = email;
        user.Password = password;
        user.FirstName = firstName;
        user.LastName = lastName;
        user.DateOfBirth = dateOfBirth;
        user.Gender = gender;
        user.PendingUpdate = pendingUpdate;
        user.PendingPasswordUpdate = pendingPasswordUpdate;
        user.IsScanDownloaded = isScanDownloaded;
        user.IsGoalDownloaded = isGoalDownloaded;
        user.IsLocationDownloaded = isLocationDownloaded;
        user.IsContactDownloaded = isContactDownloaded;
        user.TimeZoneId = timeZoneId;
        user.LocalizationCultureId = localizationCultureId;
        user.IsUnitDownloaded = isUnitDownloaded;
        user.Height = height;
        user.IsAthletic = isAthletic;
        user.ClothesWeight = clothesWeight;
        user.PendingPhysiqueDetailUpdate = pendingPhysiqueDetailUpdate;
        user.Roles = roles;
    }

    public async Task DeleteAllAsync()
    {
        // All rows are loaded and marked deleted, then removed by the one SaveChangesAsync; on an
        // empty table nothing is written.
        var users = await _dbcontext.User.ToListAsync();
        _dbcontext.User.RemoveRange(users);
        await _dbcontext.SaveChangesAsync();
    }

    /// <summary>
    /// Users with no CloudUserId have never been uploaded; both reads return them.
    /// </summary>
    public Task<List<UserDbModel>> GetNewUsersAsync()
    {
        return _dbcontext.User.Where(m => !m.CloudUserId.HasValue).ToListAsync();
    }

    public Task<List<UserDbModel>> GetOfflineRecordsAsync()
    {
        return _dbcontext.User.Where(m => !m.CloudUserId.HasValue).ToListAsync();
    }

    /// <summary>
    /// Pending updates apply only to uploaded users, as for contacts and locations.
    /// </summary>
    public Task<List<UserDbModel>> GetPendingPasswordUpdatesAsync()
    {
        return _dbcontext.User.Where(m => m.PendingPasswordUpdate && m.CloudUserId.HasValue).ToListAsync();
    }

    public Task<List<UserDbModel>> GetPendingPhysiqueDetailUpdatesAsync()
    {
        return _dbcontext.User.Where(m => m.PendingPhysiqueDetailUpdate && m.CloudUserId.HasValue).ToListAsync();
    }

    public Task<List<UserDbModel>> GetPendingUpdatesAsync()
    {
        // A row with PendingUpdate set but no CloudUserId is left out here and is returned by
        // GetNewUsersAsync instead.
        return _dbcontext.User.Where(m => m.PendingUpdate && m.CloudUserId.HasValue).ToListAsync();
    }

    public Task<UserDbModel> GetUserByIdAsync(Guid userId)
    {
        // Null when no row has the userId.
        return _dbcontext.User.FirstOrDefaultAsync(m => m.UserId == userId);
    }

    public Task<UserDbModel> GetUserAsync()
    {
        // Takes the first row the database returns, with no ordering, and null on an empty table;
        // TokenService.PopulateTokenAsync then gets no user token.
        return _dbcontext.User.FirstOrDefaultAsync();
    }

    /// <summary>
    /// The download lists hold uploaded users whose data of that kind has not been fetched yet.
    /// </summary>
    public Task<List<UserDbModel>> GetUserForContactDownloadAsync()
    {
        return _dbcontext.User.Where(m => m.CloudUserId.HasValue && !m.IsContactDownloaded).ToListAsync();
    }

    public Task<List<UserDbModel>> GetUserForGoalDownloadAsync()
    {
        return _dbcontext.User.Where(m => m.CloudUserId.HasValue && !m.IsGoalDownloaded).ToListAsync();
    }

    public Task<List<UserDbModel>> GetUserForLocationDownloadAsync()
    {
        return _dbcontext.User.Where(m => m.CloudUserId.HasValue && !m.IsLocationDownloaded).ToListAsync();
    }

    public Task<List<UserDbModel>> GetUserForScanDownloadAsync()
    {
        return _dbcontext.User.Where(m => m.CloudUserId.HasValue && !m.IsScanDownloaded).ToListAsync();
    }

    public Task<List<UserDbModel>> GetUserForUnitDownloadAsync()
    {
        return _dbcontext.User.Where(m => m.CloudUserId.HasValue && !m.IsUnitDownloaded).ToListAsync();
    }

    /// <summary>
    /// Acts on the first row and returns null, saving nothing, when the table is empty. The bytes
    /// are stored as given; the row shows in GetPendingPasswordUpdatesAsync only once it also has a
    /// CloudUserId.
    /// </summary>
    public Task<UserDbModel> SetPasswordAsync(byte[] password, bool pendingUpdate)
    {
        return UpdateAsync(_dbcontext.User, user =>
        {
            user.Password = password;
            user.PendingPasswordUpdate = pendingUpdate;
        });
    }

    /// <summary>
    /// Unlike UpdatePhysiqueDetailAsync, the pending flag comes from the caller whatever the upload
    /// state; email, password and download flags stay as they were.
    /// </summary>
    public Task<UserDbModel> UpdateUserAsync(string firstName, string lastName, DateTime dateOfBirth, int gender, bool pendingUpdate)
    {
        return UpdateAsync(_dbcontext.User, user =>
        {
            user.FirstName = firstName;
            user.LastName = lastName;
            user.DateOfBirth = dateOfBirth;
            user.Gender = gender;
            user.PendingUpdate = pendingUpdate;
        });
    }

    public Task UpdateCloudUserIdAsync(Guid userId, Guid cloudUserId)
    {
        // Once set, the user leaves GetNewUsersAsync and, with its download flags still false,
        // appears in all five download lists until each status is set. The entity is dropped, so a
        // missing userId passes silently.
        return UpdateAsync(ById(userId), user => user.CloudUserId = cloudUserId);
    }

    public Task<UserDbModel> UpdateContactStatusAsync(Guid userId, bool isContactDownloaded)
    {
        return UpdateAsync(ById(userId), user => user.IsContactDownloaded = isContactDownloaded);
    }

    public Task<UserDbModel> UpdateGoalStatusAsync(Guid userId, bool isGoalDownloaded)
    {
        return UpdateAsync(ById(userId), user => user.IsGoalDownloaded = isGoalDownloaded);
    }

    public Task<UserDbModel> UpdateLocationStatusAsync(Guid userId, bool isLocationDownloaded)
    {
        return UpdateAsync(ById(userId), user => user.IsLocationDownloaded = isLocationDownloaded);
    }

    public Task<UserDbModel> UpdatePendingPasswordStatusAsync(bool pendingUpdate)
    {
        return UpdateAsync(_dbcontext.User, user => user.PendingPasswordUpdate = pendingUpdate);
    }

    public Task<UserDbModel> UpdatePendingStatusAsync(Guid userId, bool pendingUpdate)
    {
        // Looked up by userId, unlike the password and photo pending flags, which act on the first
        // row.
        return UpdateAsync(ById(userId), user => user.PendingUpdate = pendingUpdate);
    }

    /// <summary>
    /// A local edit: only an uploaded user is marked for re-upload, as goals and locations are.
    /// </summary>
    public Task<UserDbModel> UpdatePhysiqueDetailAsync(Guid userId, float? height, float? clothesWeight, bool? isAthletic)
    {
        return UpdateAsync(ById(userId), user =>
        {
            user.Height = height;
            user.ClothesWeight = clothesWeight;
            user.IsAthletic = isAthletic;
            // A user never uploaded keeps the flag as it was, so it stays out of
            // GetPendingPhysiqueDetailUpdatesAsync; nothing here clears the flag.
            if (user.CloudUserId.HasValue) user.PendingPhysiqueDetailUpdate = true;
        });
    }

    public Task<UserDbModel> UpdateScanStatusAsync(Guid userId, bool isScanDownloaded)
    {
        return UpdateAsync(ById(userId), user => user.IsScanDownloaded = isScanDownloaded);
    }

    public Task<UserDbModel> UpdateUnitStatusAsync(Guid userId, bool isUnitDownloaded)
    {
        return UpdateAsync(ById(userId), user => user.IsUnitDownloaded = isUnitDownloaded);
    }

    public Task UpdateLocalizationCultureIdAsync(Guid userId, string localizationCultureId)
    {
        return UpdateAsync(ById(userId), user => user.LocalizationCultureId = localizationCultureId);
    }

    /// <summary>
    /// Marks what the sign-in sync downloads in one go: readings, goals, contact and photo. Units
    /// and location have their own flags, set only when those arrive.
    /// </summary>
    public Task UpdateDownloadStatusAsync(Guid userId)
    {
        return UpdateAsync(ById(userId), user =>
        {
            user.IsScanDownloaded = true;
            user.IsGoalDownloaded = true;
            user.IsContactDownloaded = true;
            user.IsPhotoDownloaded = true;
        });
    }

    public Task<UserDbModel> UpdatePhotoAsync(byte[] photo, byte[] thumbnail, bool pendingUpdate)
    {
        // Photo and thumbnail are replaced together on the first row; PendingPhotoUpdate comes
        // from the caller, with no CloudUserId check.
        return UpdateAsync(_dbcontext.User, user =>
        {
            user.Photo = photo;
            user.Thumbnail = thumbnail;
            user.PendingPhotoUpdate = pendingUpdate;
        });
    }

    public Task<UserDbModel> UpdatePendingProfilePhotoStatusAsync(bool pendingUpdate)
    {
        return UpdateAsync(_dbcontext.User, user => user.PendingPhotoUpdate = pendingUpdate);
    }

    /// <summary>
    /// Builds the query only; it runs in UpdateAsync, which takes the first match, so a duplicate
    /// UserId would update just one row.
    /// </summary>
    private IQueryable<UserDbModel> ById(Guid userId) => _dbcontext.User.Where(m => m.UserId == userId);

    /// <summary>
    /// Changes the first matching user and saves; returns null, with no save, when none matches.
    /// </summary>
    private async Task<UserDbModel> UpdateAsync(IQueryable<UserDbModel> users, Action<UserDbModel> update)
    {
        // On the whole table this is the first row with no ordering, as in GetUserAsync.
        var entity = await users.FirstOrDefaultAsync();

        if (entity is not null)
        {
            update(entity);
            // Only a found row is saved, so a missing id costs one query and gives null.
            await _dbcontext.SaveChangesAsync();
        }

        return entity;
    }
}
