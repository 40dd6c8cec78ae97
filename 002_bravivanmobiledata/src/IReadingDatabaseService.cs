using bravivan.mobile.data.Database.Model;

namespace bravivan.mobile.data;

public interface IReadingDatabaseService
{
    #region Create
    Task CreateAsync(List<ReadingDbModel> readings);
    #endregion

    #region Delete
    Task DeleteAllAsync();
    #endregion

    #region Read
    /// <summary>
    /// This method will be used to read the last set of readings for bodymetrics provided
    /// </summary>
    Task<List<ReadingDbModel>> ReadByBodymetricTypeIdsAsync(List<byte> bodyMetricTypeIds, int count);
    Task<ReadingDbModel> GetLatestReadingAsync();
    Task<ReadingDbModel> ReadLatestByBodymetricTypeIdAsync(int bodyMetricTypeId, DateTime createdDate);
    Task<ReadingDbModel> ReadLatestByBodymetricTypeIdsAsync(List<byte> bodyMetricTypes);
    /// <summary>
    /// Type ids come as byte here, and as int in the createdDate overload and in the count overload
    /// of ReadByBodymetricTypeIdAsync.
    /// </summary>
    Task<ReadingDbModel> ReadLatestByBodymetricTypeIdAsync(byte bodyMetricTypeId);
    Task<bool> UserHasScan();
    Task<Tuple<int, int>> GetMaxMinYearAsync(int bodyMetricTypeId);
    /// <summary>
    /// This overload takes a date range, whereas the other
    /// ReadByBodymetricTypeIdAsync takes a count.
    /// </summary>
    Task<List<ReadingDbModel>> ReadByBodymetricTypeIdAsync(byte bodyMetricTypeId, DateTime startDate, DateTime endDate);
    Task<List<ReadingDbModel>> ReadByBodymetricTypeIdAsync(int bodyMetricTypeId, int count);
    Task<List<ReadingDbModel>> ReadByBodymetricTypeIdsAsync(List<byte> bodyMetricTypeIds, DateTime startDate, DateTime endDate);
    Task<ReadingDbModel> ReadLatestByBodymetricTypeIdsV2Async(List<byte> bodyMetricTypes);

    Task<List<ReadingDbModel>> ReadAsync(int count);
    #endregion
}
