using bravivan.mobile.data.Database;
using bravivan.mobile.data.Database.Model;
using Microsoft.EntityFrameworkCore;

namespace bravivan.mobile.data
{
    /// <summary>
    /// Class LocationDatabaseService.
    /// Implements the <see cref="ILocationDatabaseService" />
    /// </summary>
    /// <seealso cref="ILocationDatabaseService" />
    public class LocationDatabaseService : ILocationDatabaseService
    {
        /// <summary>
        /// The database context
        /// </summary>
        private readonly MobileDbContext _dbcontext;

        /// <summary>
        /// Initializes a new instance of the <see cref="LocationDatabaseService"/> class.
        /// </summary>
        /// <param name="dbcontext">The database context.</param>
        public LocationDatabaseService(MobileDbContext dbcontext)
        {
            _dbcontext = dbcontext;
        }

        /// <summary>
        /// Creates the asynchronous.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="cityId">The city identifier.</param>
        /// <param name="stateId">The state identifier.</param>
        /// <param name="countryId">The country identifier.</param>
        /// <param name="localizationCultureId">The localization culture identifier.</param>
        /// <param name="cloudUserId">The cloud user identifier.</param>
        /// <returns>Task&lt;LocationDbModel&gt;.</returns>
        public async Task<LocationDbModel> CreateAsync(Guid userId, int? cityId, int? stateId, int countryId, string localizationCultureId, Guid? cloudUserId)
        {
            // One location per user: this is an upsert keyed on UserId.
            var location = await _dbcontext.Location.FirstOrDefaultAsync(m => m.UserId == userId);
            if (location == null)
            {
                // A new row gets a fresh UserLocationId, which the upload and pending-status
                // methods use as the key. PendingUpdate keeps its default on insert.
                location = new LocationDbModel
                {
                    CityId = cityId,
                    StateId = stateId,
                    CountryId = countryId,
                    LocalizationCultureId = localizationCultureId,
                    UserId = userId,
                    UserLocationId = Guid.NewGuid(),                                      
                    CloudUserId = cloudUserId,                  
                };
                await _dbcontext.Location.AddAsync(location);
            }
            else
            {
                // Only a row already linked to the cloud is flagged for resync. A row without a
                // cloud id is still picked up by GetOfflineRecordsAsync, so flagging it would not
                // matter.
                if (location.CloudUserId.HasValue)
                {
                    location.PendingUpdate = true;
                }

                // The cloudUserId argument is ignored on update; only UpdateToUploadedAsync sets
                // it for an existing row.
                location.StateId = stateId;
                location.CountryId = countryId;
                location.CityId = cityId;
                location.LocalizationCultureId = localizationCultureId;
            }

            await _dbcontext.SaveChangesAsync();
            return location;
        }

        /// <summary>
        /// Gets the by user identifier asynchronous.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <returns>Task&lt;LocationDbModel&gt;.</returns>
        public async Task<LocationDbModel> GetByUserIdAsync(Guid userId)
        {
            return await _dbcontext.Location.FirstOrDefaultAsync(m => m.UserId == userId);
        }


        /// <summary>
        /// Gets the offline records asynchronous.
        /// </summary>
        /// <returns>Task&lt;List`1&gt;.</returns>
        public async Task<List<LocationDbModel>> GetOfflineRecordsAsync()
        {
            // Rows with no cloud id are treated as never uploaded.
            return await _dbcontext.Location.Where(m => m.CloudUserId == null).ToListAsync();
        }

        /// <summary>
        /// Updates to uploaded asynchronous.
        /// </summary>
        /// <param name="userLocationId">The user location identifier.</param>
        /// <param name="cloudUserId">The cloud user identifier.</param>
        /// <returns>Task.</returns>
        public async Task UpdateToUploadedAsync(Guid userLocationId, Guid cloudUserId)
        {
            // An unknown UserLocationId does nothing, silently. PendingUpdate is left as it is
            // here.
            var item = await _dbcontext.Location.FirstOrDefaultAsync(m => m.UserLocationId == userLocationId);
            if (item != null)
            {
                item.CloudUserId = cloudUserId;

                await _dbcontext.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Gets the pending updates asynchronous.
        /// </summary>
        /// <returns>Task&lt;List`1&gt;.</returns>
        public async Task<List<LocationDbModel>> GetPendingUpdatesAsync()
        {
            // The cloud id check keeps unuploaded rows out, since those go through the offline
            // path instead.
            return await _dbcontext.Location.Where(m => m.PendingUpdate && m.CloudUserId != null).ToListAsync();
        }

        /// <summary>
        /// Updates the pending status asynchronous.
        /// </summary>
        /// <param name="userLocationId">The user location identifier.</param>
        /// <param name="pendingUpdate">if set to <c>true</c> [pending update].</param>
        /// <returns>Task&lt;LocationDbModel&gt;.</returns>
        public async Task<LocationDbModel> UpdatePendingStatusAsync(Guid userLocationId, bool pendingUpdate)
        {
            // Returns null when no row matches, with no save performed.
            var entity = await _dbcontext.Location.FirstOrDefaultAsync(m => m.UserLocationId == userLocationId);

            if (entity != null)
            {
                entity.PendingUpdate = pendingUpdate;
                await _dbcontext.SaveChangesAsync();
            }

            return entity;
        }

        /// <summary>
        /// Deletes the asynchronous.
        /// </summary>
        /// <returns>Task.</returns>
        public async Task DeleteAsync()
        {
            // Removes only rows that are uploaded and have no pending change, so local-only or
            // unsynced edits survive.
            var locations = await _dbcontext.Location.Where(m => m.CloudUserId != null && !m.PendingUpdate).ToListAsync();
            _dbcontext.Location.RemoveRange(locations);
            await _dbcontext.SaveChangesAsync();
        }

        /// <summary>
        /// Deletes all asynchronous.
        /// </summary>
        public async Task DeleteAllAsync()
        {
            // Removes everything, including rows not yet uploaded to the cloud.
            var locations = await _dbcontext.Location.ToListAsync();
            _dbcontext.Location.RemoveRange(locations);
            await _dbcontext.SaveChangesAsync();
        }
    }
}
