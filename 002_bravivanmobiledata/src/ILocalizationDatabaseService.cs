/*
 * Local store for localized HTML: insert one row and read it by culture and resource key.
 */
using System.Threading.Tasks;
using bravivan.mobile.data.Database.Model;

namespace bravivan.mobile.data;

public interface ILocalizationDatabaseService
{
    Task CreateAsync(LocalizationHtmlDbModel model);
    Task<LocalizationHtmlDbModel> GetAsync(string localizationCulture, string resourceKey);
}
