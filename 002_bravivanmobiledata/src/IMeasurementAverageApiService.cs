/*
 * API call that returns averages for several body metric types in one request, filtered by age,
 * height and gender.
 */
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Scan;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace bravivan.mobile.data;

public interface IMeasurementAverageApiService
{
    Task<Response<List<GetMeasurementAverageResponse>>> GetAveragesAsync(List<byte> bodyMetricTypeIds, int age, float height, string gender);
}
