using bravivan.mobile.data.Database;
using bravivan.mobile.data.Database.Model;
using Microsoft.EntityFrameworkCore;

namespace bravivan.mobile.data
{
    /// <summary>
    /// Class LanguageDatabaseService.
    /// Implements the <see cref="ILanguageDatabaseService" />
    /// </summary>
    /// <seealso cref="ILanguageDatabaseService" />
    public class LanguageDatabaseService : ILanguageDatabaseService
    {
        /// <summary>
        /// The database context
        /// </summary>
        private readonly MobileDbContext _dbcontext;

        /// <summary>
        /// Initializes a new instance of the <see cref="LanguageDatabaseService"/> class.
        /// </summary>
        /// <param name="dbcontext">The database context.</param>
        public LanguageDatabaseService(MobileDbContext dbcontext)
        {
            _dbcontext = dbcontext;
        }

        /// <summary>
        /// Creates the asynchronous.
        /// </summary>
        /// <param name="languages">The languages.</param>
        /// <returns>Task.</returns>
        public async Task CreateAsync(List<LanguageDbModel> languages)
        {
            // No check for existing rows is made, so calling this again with the same languages
            // stores them again and the country lookup returns duplicates. A clash on a key fails
            // the whole save.
            await _dbcontext.Language.AddRangeAsync(languages);
            await _dbcontext.SaveChangesAsync();
        }

        /// <summary>
        /// Gets the by country identifier asynchronous.
        /// </summary>
        /// <param name="countryId">The country identifier.</param>
        /// <returns>Task&lt;List`1&gt;.</returns>
        public async Task<List<LanguageDbModel>> GetByCountryIdAsync(int countryId)
        {
            // An unknown country gives an empty list, not null.
            return await _dbcontext.Language.Where(m => m.CountryId == countryId).ToListAsync();
        }
    }
}
