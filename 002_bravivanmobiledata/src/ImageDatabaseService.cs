using bravivan.mobile.data.Database;
using bravivan.mobile.data.Database.Model;
using Microsoft.EntityFrameworkCore;

namespace bravivan.mobile.data
{
    /// <summary>
    /// Class ImageDatabaseService.
    /// Implements the <see cref="IImageDatabaseService" />
    /// </summary>
    /// <seealso cref="IImageDatabaseService" />
    public class ImageDatabaseService : IImageDatabaseService
    {
        /// <summary>
        /// The database context
        /// </summary>
        private readonly MobileDbContext _dbcontext;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageDatabaseService"/> class.
        /// </summary>
        /// <param name="dbcontext">The database context.</param>
        public ImageDatabaseService(MobileDbContext dbcontext)
        {
            _dbcontext = dbcontext;
        }

        /// <summary>
        /// Creates the asynchronous.
        /// </summary>
        /// <param name="images">The images.</param>
        /// <returns>Task.</returns>
        public async Task CreateAsync(List<ImageDbModel> images)
        {
            var imagesToInsert = new List<ImageDbModel>();
            foreach (var image in images)
            {
                // One lookup per image. An Id already present is skipped, so the stored image is
                // kept. A duplicate Id inside the list that is absent from the store is added twice.
                if ( await _dbcontext.Image.FirstOrDefaultAsync(m=> m.Id == image.Id) == null)
                {
                    imagesToInsert.Add(image);
                }   
            }
           
            await _dbcontext.Image.AddRangeAsync(imagesToInsert);
            // The adds are written in one save; an empty list changes nothing.
            await _dbcontext.SaveChangesAsync();                 
        }

        /// <summary>
        /// Gets the images asynchronous.
        /// </summary>
        /// <returns>Task&lt;List`1&gt;.</returns>
        public async Task<List<ImageDbModel>> GetImagesAsync()
        {
            return await _dbcontext.Image.ToListAsync();
        }

        /// <summary>
        /// Deletes all asynchronous.
        /// </summary>
        public async Task DeleteAllAsync()
        {
            // Every row is loaded into memory before removal, so the cost grows with the table
            // size.
            var toRemove = await _dbcontext.Image.ToListAsync();
            _dbcontext.Image.RemoveRange(toRemove);
            await _dbcontext.SaveChangesAsync();
        }

    }
}
