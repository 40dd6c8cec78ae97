using bravivan.mobile.data.Database;
using bravivan.mobile.data.Database.Model;
using Microsoft.EntityFrameworkCore;

namespace bravivan.mobile.data;

/// <summary>
/// Provides database operations for managing states, including creating, retrieving, and deleting state records.
/// </summary>
public class StateDatabaseService : IStateDatabaseService
{
    private readonly MobileDbContext _dbcontext;

    public StateDatabaseService(MobileDbContext dbcontext)
    {
        _dbcontext = dbcontext;
    }

    /// <summary>
    /// Asynchronously creates new state records in the database.
    /// </summary>
    /// <param name="states">A list of <see cref="StateDbModel"/> objects representing the states to create.</param>
    /// <remarks>
    /// This method adds a range of state records to the database context and saves the changes.
    /// </remarks>
    public async Task CreateAsync(List<StateDbModel> states)
    {
        // The whole range goes through one SaveChangesAsync, so a failing row leaves none of the
        // list saved. An empty list saves nothing.
        await _dbcontext.State.AddRangeAsync(states);
        await _dbcontext.SaveChangesAsync();
    }

    /// <summary>
    /// Retrieves a list of states from the database that belong to a specific country.
    /// </summary>
    /// <param name="countryId">The unique identifier of the country to filter states by.</param>
    /// <returns>A task that represents the asynchronous operation, containing a list of <see cref="StateDbModel"/> objects that belong to the specified country.</returns>
    public async Task<List<StateDbModel>> GetByCountryIdAsync(int countryId)
    {
        // Returns an empty list, not null, when the country has no states.
        return await _dbcontext.State.Where(m => m.CountryId == countryId)
                                     .ToListAsync();
    }

    /// <summary>
    /// Deletes all state records from the database.
    /// </summary>
    public async Task DeleteAllAsync()
    {
        // Rows are loaded into memory so they can be removed through the tracker, which costs one
        // read of the full table before the delete.
        List<StateDbModel> items = await _dbcontext.State.ToListAsync();
        _dbcontext.State.RemoveRange(items);
        await _dbcontext.SaveChangesAsync();
    }
}
