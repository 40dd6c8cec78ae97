/*
 * Uploads a profile photo by forwarding the caller's request unchanged to the gRPC profile photo
 * service. A null reply or any exception is turned into a Response through
 * BaseApiService.HandleException.
 */
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.User;
using bravivan.shared.api.contract.service.MobileApi;
namespace bravivan.mobile.data
{
    public class ProfilePhotoApiService : BaseApiService, IProfilePhotoApiService
    {
        private readonly IUserProfilePhotoService _userProfilePhotoService;
        public ProfilePhotoApiService(IUserProfilePhotoService userProfilePhotoService) => (_userProfilePhotoService) = (userProfilePhotoService);
        public async Task<Response<EmptyDataResponse>> CreateAsync(CreateUserProfilePhotoRequest request)
        {
            try
            {
                // The ?? throw converts a null reply into an exception caught below, so callers
                // never receive null from this method.
                return await _userProfilePhotoService.CreateAsync(request) ?? throw new Exception();
            }
            catch (Exception ex)
            {
                return HandleException<EmptyDataResponse>(ex);
            }
        }
    }
}
