/*
 * Requests body-metric averages for the given age, height, gender and metric type ids from the
 * gRPC measurement average service. The result is returned in a Response, and exceptions are
 * handled by BaseApiService.HandleException.
 */
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Scan;
using bravivan.shared.api.contract.service.MobileApi;

namespace bravivan.mobile.data
{
    public class MeasurementAverageApiService : BaseApiService, IMeasurementAverageApiService
    {
        private readonly IMeasurementAverageService _measurementAverageService;
        public MeasurementAverageApiService(IMeasurementAverageService measurementAverageService) => (_measurementAverageService) = (measurementAverageService);

        public async Task<Response<List<GetMeasurementAverageResponse>>> GetAveragesAsync(List<byte> bodyMetricTypeIds, int age, float height, string gender)
        {
            try
            {
                // All four arguments go into a single GetMeasurementAverageRequest. A null reply
                // becomes an exception, so callers get a Response from HandleException instead of
                // null.
                return await _measurementAverageService.GetAverageAsync(new GetMeasurementAverageRequest
                {
                    Age = age,
                    BodyMetricTypeIds = bodyMetricTypeIds,
                    Gender = gender,
                    Height = height
                }) ?? throw new Exception();
            }
            catch (Exception ex)
            {
                return HandleException<List<GetMeasurementAverageResponse>>(ex);

            }
        }
    }
}
