/*
 * Forwards a login code to the identity hub API on behalf of the locally stored user, choosing the
 * website or the identity endpoint by the flag.
 */
using bravivan.mobile.data;
using Sentry;

namespace bravivan.mobile
{
    public class IdentityHubService : IIdentityHubService
    {
        private IUserService _userService;
        private IInternetService _internetService;
        private IIdentityHubApiService _identityHubApiService;

        public IdentityHubService(IUserService userService, IInternetService internetService, IIdentityHubApiService identityHubApiService)
        {
            _userService = userService;
            _internetService = internetService;
            _identityHubApiService = identityHubApiService;
        }

        public async Task<bool> LoginWithCodeAsync(string code, bool website)
        {
            try
            {
                var user = await _userService.LoginFromDbAsync();
                var internet = await _internetService.IsInternetConnected();

                // All three conditions are needed: a local user, a connection, and a cloud id to
                // send as the user identifier. Otherwise the method returns false without calling
                // the API.
                if (user != null && internet && user.CloudUserId.HasValue)
                {
                    if (website)
                    {
                        return await _identityHubApiService.LoginUsingWebsiteAsync(code, user.CloudUserId.Value.ToString());
                    }
                    else
                    {
                        return await _identityHubApiService.LoginUsingIdentityAsync(code, user.CloudUserId.Value.ToString());
                    }
                }
            }
            catch (Exception error)
            {
                SentrySdk.CaptureException(error);
            }

            // Exceptions are captured and also end here as false.
            return false;
        }
    }
}
