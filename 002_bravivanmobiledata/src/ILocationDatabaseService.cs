/*
 * Local store for user location rows. Create takes optional city and state and a required country,
 * and lookup is by user ID. It also lists offline or pending rows, sets PendingUpdate by row ID,
 * stores a cloud user ID against a row, and deletes a row or all rows.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using bravivan.mobile.data.Database.Model;

namespace bravivan.mobile.data;

public interface ILocationDatabaseService
{
    Task<LocationDbModel> CreateAsync(Guid userId, int? cityId, int? stateId, int countryId, string localizationCultureId, Guid? cloudUserId);
    Task DeleteAsync();
    Task DeleteAllAsync();
    Task<LocationDbModel> GetByUserIdAsync(Guid userId);
    Task<List<LocationDbModel>> GetOfflineRecordsAsync();
    Task<List<LocationDbModel>> GetPendingUpdatesAsync();
    Task<LocationDbModel> UpdatePendingStatusAsync(Guid userLocationId, bool pendingUpdate);
    Task UpdateToUploadedAsync(Guid userLocationId, Guid cloudUserId);
}
