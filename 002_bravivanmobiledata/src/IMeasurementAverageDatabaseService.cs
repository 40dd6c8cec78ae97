/*
 * Local cache of metric averages keyed by body metric type, age, height and gender. One read
 * overload takes a single type and the other a list of types.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using bravivan.mobile.data.Database.Model;

namespace bravivan.mobile.data;

public interface IMeasurementAverageDatabaseService
{
    Task CreateAsync(byte bodyMetricTypeId, int age, float height, string gender, float value);
    Task<MeasurementAverageDbModel> ReadAsync(byte bodyMetricTypeId, int age, float height, string gender);
    Task<List<MeasurementAverageDbModel>> ReadAsync(List<byte> bodyMetricTypeIds, int age, float height, string gender);
}
