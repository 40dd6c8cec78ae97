/*
 * Local store for images: bulk insert, read all rows, and delete all rows.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using bravivan.mobile.data.Database.Model;

namespace bravivan.mobile.data;

public interface IImageDatabaseService
{
    Task CreateAsync(List<ImageDbModel> images);
    Task<List<ImageDbModel>> GetImagesAsync();
    Task DeleteAllAsync();
}
