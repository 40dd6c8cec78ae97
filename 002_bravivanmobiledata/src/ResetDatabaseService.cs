/*
 * Empties the mobile database in one of two ways. ResetAsync keeps the schema and clears each
 * table through that table's own service. RecreateDatabaseAsync drops and rebuilds the whole
 * database through MobileDbContext. The two methods do not depend on each other, and neither needs
 * to be called before the other.
 */
using bravivan.mobile.data.Database;

namespace bravivan.mobile.data;

/// <summary>
/// Provides functionality to reset the mobile application's database, either by resetting specific data or by recreating the entire database.
/// </summary>
public class ResetDatabaseService : IResetDatabaseService
{
    /// <summary>
    /// Only RecreateDatabaseAsync uses the context directly; ResetAsync goes through the per-table
    /// services instead.
    /// </summary>
    private readonly MobileDbContext _dbcontext;
    private readonly IUserDatabaseService _userDatabaseService;
    private readonly ILocationDatabaseService _locationDatabaseService;
    private readonly IGoalDatabaseService _goalDatabaseService;
    private readonly IReadingDatabaseService _readingDatabaseService;
    private readonly IUserUnitDatabaseService _userUnitDatabaseService;
    private readonly ITokenDatabaseService _tokenDatabaseService;
    private readonly ISyncLogDatabaseService _syncLogDatabaseService;
    private readonly IImageDatabaseService _imageDatabaseService;
    private readonly IConfigDatabaseService _configDatabaseService;
    private readonly ICountryDatabaseService _countryDatabaseService;
    private readonly IStateDatabaseService _stateDatabaseService;
    private readonly ICityDatabaseService _cityDatabaseService;

    public ResetDatabaseService(MobileDbContext dbcontext,
                                IUserDatabaseService userDatabaseService,
                                ILocationDatabaseService locationDatabaseService,
                                IGoalDatabaseService goalDatabaseService,
                                IReadingDatabaseService readingDatabaseService,
                                IUserUnitDatabaseService userUnitDatabaseService,
                                ITokenDatabaseService tokenDatabaseService,
                                ISyncLogDatabaseService syncLogDatabaseService,
                                IImageDatabaseService imageDatabaseService,
                                IConfigDatabaseService configDatabaseService,
                                ICountryDatabaseService countryDatabaseService,
                                IStateDatabaseService stateDatabaseService,
                                ICityDatabaseService cityDatabaseService)
    {
        _dbcontext = dbcontext;
        _userDatabaseService = userDatabaseService;
        _locationDatabaseService = locationDatabaseService;
        _goalDatabaseService = goalDatabaseService;
        _readingDatabaseService = readingDatabaseService;
        _userUnitDatabaseService = userUnitDatabaseService;
        _tokenDatabaseService = tokenDatabaseService;
        _syncLogDatabaseService = syncLogDatabaseService;
        _imageDatabaseService = imageDatabaseService;
        _configDatabaseService = configDatabaseService;
        _countryDatabaseService = countryDatabaseService;
        _stateDatabaseService = stateDatabaseService;
        _cityDatabaseService = cityDatabaseService;
    }

    /// <summary>
    /// Resets the database by deleting all data from various tables.
    /// </summary>
    public async Task ResetAsync()
    {
        // The deletes are awaited one after another in this fixed order. The shown services
        // (state, sync log, token) each load their rows, remove them and save in their own call.
        // If one call throws, the tables before it are already empty and the ones after it are
        // left untouched.
        await _userDatabaseService.DeleteAllAsync();
        await _locationDatabaseService.DeleteAllAsync();
        await _goalDatabaseService.DeleteAllAsync();
        await _readingDatabaseService.DeleteAllAsync();
        await _userUnitDatabaseService.DeleteAllAsync();
        await _tokenDatabaseService.DeleteAllAsync();
        await _syncLogDatabaseService.DeleteAllAsync();
        await _imageDatabaseService.DeleteAllAsync();
        await _configDatabaseService.DeleteAllAsync();
        await _countryDatabaseService.DeleteAllAsync();
        await _stateDatabaseService.DeleteAllAsync();
        await _cityDatabaseService.DeleteAllAsync();
    }

    /// <summary>
    /// Recreates the database by deleting and recreating the entire database schema.
    /// </summary>
    public async Task RecreateDatabaseAsync()
    {
        // In EF Core, EnsureDeletedAsync drops the database if it exists. EnsureCreatedAsync then
        // builds the schema from the current model. It does not apply migrations.
        await _dbcontext.Database.EnsureDeletedAsync();
        await _dbcontext.Database.EnsureCreatedAsync();
        // Entities loaded before the drop stay tracked until this clear. Without it, a later
        // SaveChangesAsync on this context could try to update or delete rows that no longer
        // exist.
        _dbcontext.ChangeTracker.Clear();
    }
}
