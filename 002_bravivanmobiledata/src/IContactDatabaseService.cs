/*
 * Local store for user contact rows. Create takes optional city and state and a required country,
 * and lookup is by user ID. It also lists offline or pending rows, sets PendingUpdate by row ID,
 * stores a cloud user ID against a row, and deletes without taking an ID.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using bravivan.mobile.data.Database.Model;

namespace bravivan.mobile.data;

public interface IContactDatabaseService
{
    Task<ContactDbModel> CreateAsync(Guid userId, int? cityId, int? stateId, int countryId, Guid? cloudUserId, string postCode);
    Task DeleteAsync();
    Task<ContactDbModel> GetByUserIdAsync(Guid userId);
    Task<List<ContactDbModel>> GetOfflineRecordsAsync();
    Task<List<ContactDbModel>> GetPendingUpdatesAsync();
    Task<ContactDbModel> UpdatePendingStatusAsync(Guid userContactId, bool pendingUpdate);
    Task UpdateToUploadedAsync(Guid userContactId, Guid cloudUserId);
}
