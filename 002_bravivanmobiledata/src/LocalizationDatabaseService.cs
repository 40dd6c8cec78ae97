using bravivan.mobile.data.Database;
using bravivan.mobile.data.Database.Model;
using Microsoft.EntityFrameworkCore;

namespace bravivan.mobile.data
{
    /// <summary>
    /// Class LocalizationDatabaseService.
    /// Implements the <see cref="ILocalizationDatabaseService" />
    /// </summary>
    /// <seealso cref="ILocalizationDatabaseService" />
    public class LocalizationDatabaseService : ILocalizationDatabaseService
    {
        /// <summary>
        /// The database context
        /// </summary>
        private readonly MobileDbContext _dbcontext;

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizationDatabaseService"/> class.
        /// </summary>
        /// <param name="dbcontext">The database context.</param>
        public LocalizationDatabaseService(MobileDbContext dbcontext)
        {
            _dbcontext = dbcontext;
        }

        /// <summary>
        /// Gets the asynchronous.
        /// </summary>
        /// <param name="localizationCulture">The localization culture.</param>
        /// <param name="resourceKey">The resource key.</param>
        /// <returns>Task&lt;LocalizationHtmlDbModel&gt;.</returns>
        public async Task<LocalizationHtmlDbModel> GetAsync(string localizationCulture, string resourceKey)
        {
            // Returns null when no row matches the culture and key pair; callers must handle that.
            // Comparison is exact, so the culture string must match the stored form.
            return await _dbcontext.LocalizationHtml.FirstOrDefaultAsync(u =>
            u.LocalizationCulture == localizationCulture && u.ResourceKey == resourceKey);
        }

        /// <summary>
        /// Creates the asynchronous.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>Task.</returns>
        public async Task CreateAsync(LocalizationHtmlDbModel model)
        {
            // Upsert keyed on culture plus resource key. Only one row per pair is expected, and
            // FirstOrDefault takes an arbitrary one if several exist.
            var data = await _dbcontext.LocalizationHtml.FirstOrDefaultAsync(m => m.LocalizationCulture ==
            model.LocalizationCulture && m.ResourceKey == model.ResourceKey);

            if (data == null)
            {
                await _dbcontext.LocalizationHtml.AddAsync(model);
            }
            else
            {
                // Only the text, updated date and version are copied onto the tracked row; the
                // passed model is not attached when a row already exists, so its other fields are
                // ignored.
                data.HtmlText = model.HtmlText;
                data.UpdatedDate = model.UpdatedDate;
                data.Version = model.Version;
            }           
            await _dbcontext.SaveChangesAsync();
        }
    }
}
