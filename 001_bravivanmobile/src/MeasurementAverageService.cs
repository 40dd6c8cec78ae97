/*
 * Looks up average body-metric values by age, height and gender. It serves what it can from the
 * local cache and fetches only the missing metric types from the API in one request. Fetched
 * averages are added to the result and cached locally for later lookups, and the result is a list
 * of metric type and value pairs.
 */
using bravivan.mobile.data;
using bravivan.shared.api.contract.model;
using Sentry;

namespace bravivan.mobile
{
    public class MeasurementAverageService : IMeasurementAverageService
    {
        private IMeasurementAverageDatabaseService _measurementAverageDataService;
        private IMeasurementAverageApiService _measurementAverageApiService;

        public MeasurementAverageService(IMeasurementAverageDatabaseService measurementAverageDataService, IMeasurementAverageApiService measurementAverageApiService)
        {
            _measurementAverageDataService = measurementAverageDataService;
            _measurementAverageApiService = measurementAverageApiService;
        }

        public async Task<Response<List<Tuple<byte, float>>>> GetAverageAsync(List<byte> bodyMetricTypeIds, int age, float height, string gender)
        {
            var returnList = new List<Tuple<byte, float>>();

            try
            {
                var apiList = new List<byte>();

                foreach (var bodyMetricTypeId in bodyMetricTypeIds)
                {
                    var average = await _measurementAverageDataService.ReadAsync(bodyMetricTypeId, age, height, gender);
                    // A null cache read marks the type for the API. For example, with types 1, 2
                    // and 3 and only 2 cached, the API is asked for 1 and 3.
                    if (average == null)
                    {
                        apiList.Add(bodyMetricTypeId);
                    }
                    else
                    {
                        returnList.Add(new Tuple<byte, float>(bodyMetricTypeId, average.Value));
                    }
                }

                // When every type was found in the cache, no API call is made.
                if (apiList.Any())
                {
                    var response = await _measurementAverageApiService.GetAveragesAsync(apiList, age, height, gender);

                    if (response.IsSuccessful && response.Data != null && response.Data.Any())
                    {
                        foreach (var item in response.Data)
                        {
                            returnList.Add(new Tuple<byte, float>(item.BodyMetricTypeId, item.AverageValue));
                            await _measurementAverageDataService.CreateAsync(item.BodyMetricTypeId, age, height, gender, item.AverageValue);
                        }
                    }

                    // On API failure the cached values already gathered are dropped, and the API's
                    // error and status code are returned instead.
                    if (!response.IsSuccessful)
                    {
                        return Response<List<Tuple<byte, float>>>.Fail(response.Error, response.StatusCode);
                    }
                }

            }
            catch (Exception error)
            {
                SentrySdk.CaptureException(error);
                return Response<List<Tuple<byte, float>>>.Fail("Unknown", (int)ApiInternalStatusCode.Unknown, true);
            }

            // A successful response that returns fewer types than requested still succeeds, with
            // those types left out of the list.
            return Response<List<Tuple<byte, float>>>.Success(returnList);
        }
    }
}
