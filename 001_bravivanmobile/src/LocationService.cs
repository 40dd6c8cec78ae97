/*
 * Downloads the cloud location for a user and mirrors it into the local database, then updates the
 * user's culture and location status. The API response is returned unchanged, so callers see the
 * same success or failure the API reported.
 */
using bravivan.mobile.data;
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Identity;

namespace bravivan.mobile
{
    public class LocationService : ILocationService
    {
        private ILocationApiService _locationApiService;
        private ILocationDatabaseService _locationDatabaseService;
        private IUserDatabaseService _userDatabaseService;

        public LocationService(
            ILocationApiService locationApiService,
            ILocationDatabaseService locationDatabaseService,
            IUserDatabaseService userDatabaseService)
        {
            _locationApiService = locationApiService;
            _locationDatabaseService = locationDatabaseService;
            _userDatabaseService = userDatabaseService;
        }

        public async Task<Response<GetUserLocationResponse>> DownloadLocationAsync(Guid userId, Guid cloudUserId)
        {
            try
            {
                var apiResponse = await _locationApiService.GetAsync(cloudUserId.ToString());

                if (apiResponse.IsSuccessful && apiResponse.Data != null)
                {
                    // A missing culture id is stored as an empty string in the location row. The
                    // user's culture is overwritten only when the API supplied one.
                    await _locationDatabaseService.CreateAsync(userId, apiResponse.Data.CityId, apiResponse.Data.StateId, apiResponse.Data.CountryId, apiResponse.Data.LocalizationCultureId ?? "", cloudUserId);
                    if (apiResponse.Data.LocalizationCultureId != null)
                    {
                        await _userDatabaseService.UpdateLocalizationCultureIdAsync(userId, apiResponse.Data.LocalizationCultureId);
                    }

                    // The location status is set after the other writes, so a write that throws
                    // leaves it unchanged. A failed or empty API response skips all three writes.
                    await _userDatabaseService.UpdateLocationStatusAsync(userId, true);
                }

                return apiResponse;
            }
            catch (Exception error)
            {
                SentrySdk.CaptureException(error);
            }

            // Exceptions are reported as a failure, as the API services report theirs.
            return Response<GetUserLocationResponse>.Fail("Unknown", (int)ApiInternalStatusCode.Unknown, true);
        }
    }
}
