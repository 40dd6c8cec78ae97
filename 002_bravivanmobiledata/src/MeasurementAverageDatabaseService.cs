using bravivan.mobile.data.Database;
using bravivan.mobile.data.Database.Model;
using Microsoft.EntityFrameworkCore;

namespace bravivan.mobile.data
{
    /// <summary>
    /// Class MeasurementAverageDatabaseService.
    /// Implements the <see cref="IMeasurementAverageDatabaseService" />
    /// </summary>
    /// <seealso cref="IMeasurementAverageDatabaseService" />
    public class MeasurementAverageDatabaseService : IMeasurementAverageDatabaseService
    {
        /// <summary>
        /// The scan database context
        /// </summary>
        private readonly MobileDbContext _scanDbContext;

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasurementAverageDatabaseService"/> class.
        /// </summary>
        /// <param name="scanDbContext">The scan database context.</param>
        public MeasurementAverageDatabaseService(MobileDbContext scanDbContext)
        {
            _scanDbContext = scanDbContext;
        }

        /// <summary>
        /// Reads the asynchronous.
        /// </summary>
        /// <param name="bodyMetricTypeId">The body metric type identifier.</param>
        /// <param name="age">The age.</param>
        /// <param name="height">The height.</param>
        /// <param name="gender">The gender.</param>
        /// <returns>Task&lt;MeasurementAverageDbModel&gt;.</returns>
        public async Task<MeasurementAverageDbModel> ReadAsync(byte bodyMetricTypeId, int age, float height, string gender)
        {
            // Exact match on all four keys. Height is a float compared with ==, so the caller must
            // pass exactly the stored value (for example 175.5 matches 175.5 but not 175.50001).
            // Null is returned when nothing matches.
            return await _scanDbContext.MeasurementAverage.Where(a => a.BodyMetricTypeId == bodyMetricTypeId).
                Where(a => a.Age == age).Where(a => a.Height == height).Where(a => a.Gender == gender).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Reads the asynchronous.
        /// </summary>
        /// <param name="bodyMetricTypeIds">The body metric type ids.</param>
        /// <param name="age">The age.</param>
        /// <param name="height">The height.</param>
        /// <param name="gender">The gender.</param>
        /// <returns>Task&lt;List`1&gt;.</returns>
        public async Task<List<MeasurementAverageDbModel>> ReadAsync(List<byte> bodyMetricTypeIds, int age, float height, string gender)
        {
            // Same exact-match rules as the single-metric read. Metric ids with no row are just
            // missing from the result; the order of the result is not tied to the order of the
            // ids.
            return await _scanDbContext.MeasurementAverage.Where(a => bodyMetricTypeIds.Contains(a.BodyMetricTypeId)).
                Where(a => a.Age == age).Where(a => a.Height == height).Where(a => a.Gender == gender).ToListAsync();
        }

        /// <summary>
        /// Creates the asynchronous.
        /// </summary>
        /// <param name="bodyMetricTypeId">The body metric type identifier.</param>
        /// <param name="age">The age.</param>
        /// <param name="height">The height.</param>
        /// <param name="gender">The gender.</param>
        /// <param name="value">The value.</param>
        /// <returns>Task.</returns>
        public async Task CreateAsync(byte bodyMetricTypeId, int age, float height, string gender, float value)
        {
            // Always inserts with a new id and never checks for an existing row with the same
            // metric, age, height and gender, so repeated calls create duplicates and the single
            // read returns an arbitrary one.
            var measurementAverageDbModel = new MeasurementAverageDbModel { Age = age, BodyMetricTypeId = bodyMetricTypeId, Gender = gender, Height = height, Value = value, MeasurementAverageId = Guid.NewGuid() };
            await _scanDbContext.MeasurementAverage.AddAsync(measurementAverageDbModel);
            await _scanDbContext.SaveChangesAsync();
        }
    }
}
