/*
 * Starts the forgot-password flow by sending the email to the gRPC password service. A null reply
 * or any exception is converted into a Response by BaseApiService.HandleException.
 */
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Identity;
using bravivan.shared.api.contract.service.MobileApi;

namespace bravivan.mobile.data
{
    public class PasswordApiService : BaseApiService, IPasswordApiService
    {
        private readonly IPasswordService _passwordService;
        public PasswordApiService(IPasswordService passwordService) => (_passwordService) = (passwordService);
        public async Task<Response<EmptyDataResponse>> ForgotPasswordAsync(string email)
        {
            try
            {
                // ServiceExtension registers the password client with isUserToken false, so this
                // call carries the token PopulateTokenAsync returns for false.
                return await _passwordService.ForgotPasswordAsync(new ForgotPasswordRequest() { Email = email }) ?? throw new Exception();

            }
            catch (Exception ex)
            {
                return HandleException<EmptyDataResponse>(ex);
            }
        }
    }
}
