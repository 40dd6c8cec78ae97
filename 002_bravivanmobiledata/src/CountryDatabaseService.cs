/*
 * Keeps the local country list in the shared MobileDbContext through a batch insert, a read of all
 * rows and a full wipe, each saving straight away.
 */
using bravivan.mobile.data.Database;
using bravivan.mobile.data.Database.Model;
using Microsoft.EntityFrameworkCore;

namespace bravivan.mobile.data;

public class CountryDatabaseService : ICountryDatabaseService
{
    private readonly MobileDbContext _dbcontext;

    public CountryDatabaseService(MobileDbContext dbcontext)
    {
        _dbcontext = dbcontext;
    }

    public async Task CreateAsync(List<CountryDbModel> countries)
    {
        await _dbcontext.Country.AddRangeAsync(countries);
        await _dbcontext.SaveChangesAsync();
    }

    public async Task<List<CountryDbModel>> GetAsync()
    {
        return await _dbcontext.Country.ToListAsync();
    }

    public async Task DeleteAllAsync()
    {
        // All rows are loaded and then removed through the change tracker; on an empty table the
        // save writes nothing.
        var countries = await _dbcontext.Country.ToListAsync();
        _dbcontext.Country.RemoveRange(countries);
        await _dbcontext.SaveChangesAsync();
    }
}
