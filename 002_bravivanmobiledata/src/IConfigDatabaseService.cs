/*
 * Local store for the config row: create it from licence fields with an optional facility name,
 * read it without a key, update colours, and clear the licence or every row.
 */
using System;
using System.Threading.Tasks;
using bravivan.mobile.data.Database.Model;

namespace bravivan.mobile.data;

public interface IConfigDatabaseService
{
    Task ClearLicenceAsync();
    Task<ConfigDbModel> CreateAsync(Guid licenceId, DateTime? licenceStartDate, DateTime? licenceEndDate, string homePageApps, string facilityPageApps, string? facilityName);
    Task<ConfigDbModel> GetConfigAsync();
    Task UpdateColoursAsync(string backgroundHexCode, string textHexCode);
    Task DeleteAllAsync();
}
