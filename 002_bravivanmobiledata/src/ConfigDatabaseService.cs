/*
 * Keeps the app's configuration as a single row: every method reads or changes the first row of
 * Config, and the write methods create it if it is absent. CreateAsync writes the licence and
 * facility fields and UpdateColoursAsync writes the colour codes, and on an existing row each
 * leaves the other group untouched. ClearLicenceAsync removes that one row, while DeleteAllAsync
 * removes every row.
 */
using bravivan.mobile.data.Database;
using bravivan.mobile.data.Database.Model;
using Microsoft.EntityFrameworkCore;

namespace bravivan.mobile.data;

public class ConfigDatabaseService : IConfigDatabaseService
{
    private readonly MobileDbContext _dbcontext;

    public ConfigDatabaseService(MobileDbContext dbcontext)
    {
        _dbcontext = dbcontext;
    }

    public async Task<ConfigDbModel> CreateAsync(Guid licenceId, DateTime? licenceStartDate, DateTime? licenceEndDate,
        string? homePageApps, string? facilityPageApps, string facilityName)
    {
        // Upsert on the first row: with no row, a new one is built with a fresh Id; otherwise the
        // same row is overwritten field by field, so calling this again updates the row rather
        // than adding one.
        var entity = _dbcontext.Config.FirstOrDefault();

        if (entity is null)
        {
            entity = new ConfigDbModel()
            {
                HomePageApps = homePageApps,
                FacilityPageApps = facilityPageApps,
                LicenceEndDate = licenceEndDate,
                LicenceStartDate = licenceStartDate,
                UpdatedDate = DateTime.UtcNow,
                Id = Guid.NewGuid(),
                FacilityName = facilityName,
                LicenceId = licenceId
            };
            await _dbcontext.Config.AddAsync(entity);
        }

        else
        {
            entity.HomePageApps = homePageApps;
            entity.FacilityPageApps = facilityPageApps;
            entity.LicenceStartDate = licenceStartDate;
            entity.LicenceEndDate = licenceEndDate;
            entity.UpdatedDate = DateTime.UtcNow;
            entity.FacilityName = facilityName;
            entity.LicenceId = licenceId;
        }

        await _dbcontext.SaveChangesAsync();

        return entity;
    }

    public async Task UpdateColoursAsync(string backgroundHexCode, string textHexCode)
    {
        var entity = _dbcontext.Config.FirstOrDefault();

        if (entity is null)
        {
            // A row created here holds only the colours, the two dates and the Id; licence and
            // facility fields stay unset until CreateAsync fills them.
            entity = new ConfigDbModel()
            {
                BackgroundHexCode = backgroundHexCode,
                TextHexCode = textHexCode,
                UpdatedDate = DateTime.UtcNow,
                CreatedDate = DateTime.UtcNow,
                Id = Guid.NewGuid(),
            };
            await _dbcontext.Config.AddAsync(entity);
        }
        else
        {
            entity.BackgroundHexCode = backgroundHexCode;
            entity.TextHexCode = textHexCode;
            entity.UpdatedDate = DateTime.UtcNow;
        }

        await _dbcontext.SaveChangesAsync();
    }

    public async Task<ConfigDbModel?> GetConfigAsync()
    {
        // Returns null when no configuration has been stored yet.
        return await _dbcontext.Config.FirstOrDefaultAsync();
    }

    public async Task ClearLicenceAsync()
    {
        var item = await _dbcontext.Config.FirstOrDefaultAsync();

        if (item is not null)
        {
            // Only the first row is removed; DeleteAllAsync clears any others as well.
            _dbcontext.Config.Remove(item);
            await _dbcontext.SaveChangesAsync();
        }
    }

    public async Task DeleteAllAsync()
    {
        var config = await _dbcontext.Config.ToListAsync();

        _dbcontext.Config.RemoveRange(config);
        await _dbcontext.SaveChangesAsync();
    }
}
