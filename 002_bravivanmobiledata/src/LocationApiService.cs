/*
 * Fetches a user's location from the gRPC user location service. Exceptions become a Response from
 * BaseApiService.HandleException rather than propagating.
 */
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Identity;
using bravivan.shared.api.contract.service.MobileApi;

namespace bravivan.mobile.data
{
    public class LocationApiService : BaseApiService, ILocationApiService
    {
        private readonly IUserLocationService _userLocationService;
        public LocationApiService(IUserLocationService userLocationService) => (_userLocationService) = (userLocationService);

        public async Task<Response<GetUserLocationResponse>> GetAsync(string userId)
        {
            try
            {

                // No null check follows the await, so a null reply reaches the caller unchanged.
                return await _userLocationService.GetAsync(new GetUserLocationRequest() { UserId = userId });

            }
            catch (Exception ex)
            {
                return HandleException<GetUserLocationResponse>(ex);
            }
        }
    }
}
