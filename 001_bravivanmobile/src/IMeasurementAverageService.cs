/*
 * Contract returning an average value for each body metric type id, given age, height and gender.
 */
using bravivan.shared.api.contract.model;

namespace bravivan.mobile
{
    public interface IMeasurementAverageService
    {
        Task<Response<List<Tuple<byte, float>>>> GetAverageAsync(List<byte> bodyMetricTypeIds, int age, float height, string gender);

    }
}
