/*
 * Resolves the user's mass unit from the stored user-unit row and the unit table, falling back to
 * the table's default mass unit. It copies that unit's id, name, symbol and formula into a new
 * model.UserUnit.
 */
using bravivan.mobile.data;

namespace bravivan.mobile;

public class UserUnitService : IUserUnitService
{
    private readonly IUserUnitDatabaseService _userUnitDatabaseService;
    private readonly IUnitDatabaseService _unitDatabaseService;

    public UserUnitService(IUserUnitDatabaseService userUnitDatabaseService, IUnitDatabaseService unitDatabaseService)
    {
        _userUnitDatabaseService = userUnitDatabaseService;
        _unitDatabaseService = unitDatabaseService;
    }

    /// <summary>
    /// The user's stored mass unit, or the default mass unit when the user has none stored.
    /// </summary>
    public async Task<model.UserUnit> GetMassUnitAsync(Guid userId)
    {
        var userUnit = await _userUnitDatabaseService.GetByUserIdAsync(userId);
        // The pattern skips the lookup when there is no row or its MassUnitId is null; a stored id
        // that matches no unit also falls through to the default.
        var unit = userUnit?.MassUnitId is int massUnitId ? await _unitDatabaseService.GetAsync(massUnitId) : null;
        unit ??= await _unitDatabaseService.GetDefaultMassUnitAsync();

        return new model.UserUnit
        {
            MassUnitId = unit.UnitId,
            UnitName = unit.UnitName,
            UnitSymbol = unit.UnitSymbol,
            Formula = unit.Formula
        };
    }
}
