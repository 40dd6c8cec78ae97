/*
 * Tracks each user's contact details locally along with their upload state. A record with no
 * CloudUserId has not been uploaded and is listed by GetOfflineRecordsAsync until
 * UpdateToUploadedAsync stores the cloud id. An uploaded record that changes later is flagged
 * PendingUpdate and listed by GetPendingUpdatesAsync until UpdatePendingStatusAsync clears the
 * flag. DeleteAsync then removes only uploaded records with no pending change.
 */
using bravivan.mobile.data.Database;
using bravivan.mobile.data.Database.Model;
using Microsoft.EntityFrameworkCore;

namespace bravivan.mobile.data;

public class ContactDatabaseService : IContactDatabaseService
{
    private readonly MobileDbContext _dbcontext;

    public ContactDatabaseService(MobileDbContext dbcontext)
    {
        _dbcontext = dbcontext;
    }

    public async Task<ContactDbModel> CreateAsync(Guid userId, int? cityId, int? stateId, int countryId, Guid? cloudUserId, string postCode)
    {
        // Upsert keyed by UserId: a new record gets a fresh UserContactId, and PendingUpdate keeps
        // its default.
        var contact = await _dbcontext.Contact.FirstOrDefaultAsync(m => m.UserId == userId);

        if (contact is null)
        {
            contact = new ContactDbModel()
            {
                CityId = cityId,
                StateId = stateId,
                CountryId = countryId,
                UserId = userId,
                UserContactId = Guid.NewGuid(),
                CloudUserId = cloudUserId,
                PostCode = postCode
            };
            await _dbcontext.Contact.AddAsync(contact);
        }
        else
        {
            // The flag is set only for records that already have a CloudUserId; a record without
            // one is still picked up by GetOfflineRecordsAsync.
            if (contact.CloudUserId.HasValue)
            {
                contact.PendingUpdate = true;
            }

            contact.StateId = stateId;
            contact.CountryId = countryId;
            contact.CityId = cityId;
            contact.PostCode = postCode;
        }

        await _dbcontext.SaveChangesAsync();

        return contact;
    }

    public Task<ContactDbModel?> GetByUserIdAsync(Guid userId)
    {
        return _dbcontext.Contact.FirstOrDefaultAsync(m => m.UserId == userId);
    }

    public Task<List<ContactDbModel>> GetOfflineRecordsAsync()
    {
        return _dbcontext.Contact.Where(m => !m.CloudUserId.HasValue).ToListAsync();
    }

    public async Task UpdateToUploadedAsync(Guid userContactId, Guid cloudUserId)
    {
        // Does nothing when no record has this UserContactId.
        var contact = await _dbcontext.Contact.FirstOrDefaultAsync(m => m.UserContactId == userContactId);

        if (contact is not null)
        {
            contact.CloudUserId = cloudUserId;
            await _dbcontext.SaveChangesAsync();
        }
    }

    public Task<List<ContactDbModel>> GetPendingUpdatesAsync()
    {
        return _dbcontext.Contact.Where(m => m.PendingUpdate && m.CloudUserId.HasValue).ToListAsync();
    }

    public async Task<ContactDbModel?> UpdatePendingStatusAsync(Guid userContactId, bool pendingUpdate)
    {

        var entity = await _dbcontext.Contact.FirstOrDefaultAsync(m => m.UserContactId == userContactId);

        if (entity is not null)
        {
            entity.PendingUpdate = pendingUpdate;
            await _dbcontext.SaveChangesAsync();
        }

        return entity;
    }

    public async Task DeleteAsync()
    {
        // Records without a CloudUserId, or with PendingUpdate set, are kept, so local changes
        // that have not been sent survive the delete.
        var contact = await _dbcontext.Contact.Where(m => !m.PendingUpdate && m.CloudUserId.HasValue)
            .ToListAsync();

        _dbcontext.Contact.RemoveRange(contact);
        await _dbcontext.SaveChangesAsync();
    }
}
