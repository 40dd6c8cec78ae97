using bravivan.mobile.data.Database;
using bravivan.mobile.data.Database.Model;
using Microsoft.EntityFrameworkCore;

namespace bravivan.mobile.data;

/// <summary>
/// Provides methods for managing units in the database.
/// </summary>
public class UnitDatabaseService : IUnitDatabaseService
{
    private readonly MobileDbContext _dbcontext;

    public UnitDatabaseService(MobileDbContext dbcontext)
    {
        _dbcontext = dbcontext;
    }

    /// <summary>
    /// Retrieves a unit by its ID from the database.
    /// </summary>
    /// <param name="unitId">The ID of the unit to retrieve.</param>
    /// <returns>A task that represents the asynchronous operation, containing the retrieved <see cref="UnitDbModel"/> or null if no unit is found.</returns>
    public async Task<UnitDbModel?> GetAsync(int unitId)
    {
        return await _dbcontext.Unit.FirstOrDefaultAsync(m => m.UnitId == unitId);
    }

    /// <summary>
    /// Retrieves the default mass unit from the database.
    /// </summary>
    /// <returns>A task that represents the asynchronous operation, containing the default mass <see cref="UnitDbModel"/>.</returns>
    public async Task<UnitDbModel?> GetDefaultMassUnitAsync()
    {
        // FirstAsync throws when no default row has UnitTypeId 1, so despite the nullable return
        // type this never yields null; the unit table must hold such a row. If several rows are
        // marked default, whichever comes first is returned.
        return await _dbcontext.Unit.FirstAsync(m => m.IsDefault      == true
                                               && m.UnitTypeId == (int)UnitType.Mass);
    }

    /// <summary>
    /// Retrieves a list of mass units from the database.
    /// </summary>
    /// <returns>A task that represents the asynchronous operation, containing a list of <see cref="UnitDbModel"/> objects representing mass units.</returns>
    public async Task<List<UnitDbModel>> GetMassUnitsAsync()
    {
        // UnitTypeId 1 is the value this service uses for mass units, the same as in the default
        // lookup above.
        return await _dbcontext.Unit.Where(m => m.UnitTypeId == (int)UnitType.Mass)
                               .ToListAsync();
    }
}
