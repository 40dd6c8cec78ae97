/*
 * Declares bulk creation of state records, lookup by country id, and deleting them all.
 */
using bravivan.mobile.data.Database.Model;

namespace bravivan.mobile.data;

public interface IStateDatabaseService
{
    Task CreateAsync(List<StateDbModel> states);
    Task<List<StateDbModel>> GetByCountryIdAsync(int countryId);

    Task DeleteAllAsync();
}
