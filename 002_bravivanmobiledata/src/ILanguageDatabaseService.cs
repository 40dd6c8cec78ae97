/*
 * Local store for languages: bulk insert and lookup by country ID.
 */
using bravivan.mobile.data.Database.Model;

namespace bravivan.mobile.data;

public interface ILanguageDatabaseService
{
    Task CreateAsync(List<LanguageDbModel> languages);
    Task<List<LanguageDbModel>> GetByCountryIdAsync(int countryId);
}
