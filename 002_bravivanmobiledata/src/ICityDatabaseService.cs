/*
 * Local store for cities: bulk insert, lookup by state ID, and delete all rows.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using bravivan.mobile.data.Database.Model;

namespace bravivan.mobile.data;

public interface ICityDatabaseService
{
    Task CreateAsync(List<CityDbModel> cities);
    Task<List<CityDbModel>> GetByStateIdAsync(int stateId);
    Task DeleteAllAsync();
}
