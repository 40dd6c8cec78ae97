/*
 * Stores and reads the local city list through the shared MobileDbContext, adding a batch,
 * filtering by state and wiping the table.
 */
using bravivan.mobile.data.Database;
using bravivan.mobile.data.Database.Model;
using Microsoft.EntityFrameworkCore;

namespace bravivan.mobile.data;

public class CityDatabaseService : ICityDatabaseService
{
    private readonly MobileDbContext _dbcontext;

    public CityDatabaseService(MobileDbContext dbcontext)
    {
        _dbcontext = dbcontext;
    }
    
    public async Task CreateAsync(List<CityDbModel> cities)
    {
        // The whole batch is written by one SaveChangesAsync, and duplicates in the list are not
        // checked before adding.
        await _dbcontext.City.AddRangeAsync(cities);
        await _dbcontext.SaveChangesAsync();
    }

    public async Task<List<CityDbModel>> GetByStateIdAsync(int stateId)
    {
        return await _dbcontext.City.Where(m=>m.StateId == stateId).ToListAsync();
    }

    public async Task DeleteAllAsync()
    {
        var city = await _dbcontext.City.ToListAsync();
        _dbcontext.City.RemoveRange(city);
        await _dbcontext.SaveChangesAsync();
    }
}
