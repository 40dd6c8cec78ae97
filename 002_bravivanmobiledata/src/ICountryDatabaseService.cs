/*
 * Local store for countries: bulk insert, read all rows, and delete all rows.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using bravivan.mobile.data.Database.Model;

namespace bravivan.mobile.data;

public interface ICountryDatabaseService
{
    Task CreateAsync(List<CountryDbModel> countries);
    Task<List<CountryDbModel>> GetAsync();
    Task DeleteAllAsync();
}
