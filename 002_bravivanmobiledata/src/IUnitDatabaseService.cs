/*
 * Reads a unit by id, the default mass unit, or all mass units; UnitType gives Mass the value 1.
 */
using bravivan.mobile.data.Database.Model;

namespace bravivan.mobile.data;

public interface IUnitDatabaseService
{
    Task<UnitDbModel> GetAsync(int unitId);
    Task<UnitDbModel> GetDefaultMassUnitAsync();
    Task<List<UnitDbModel>> GetMassUnitsAsync();
}

public enum UnitType : int
{
    Mass = 1,
}
