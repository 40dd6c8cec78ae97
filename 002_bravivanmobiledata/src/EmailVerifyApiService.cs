/*
 * Wraps the gRPC email verification service so that callers receive a Response instead of an
 * exception. Each method builds a request from its arguments and awaits the call. Any failure is
 * routed through BaseApiService.HandleException.
 */
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Identity;
using bravivan.shared.api.contract.service.MobileApi;

namespace bravivan.mobile.data
{
    public class EmailVerifyApiService : BaseApiService, IEmailVerifyApiService
    {
        private IEmailVerifyService _emailVerifyService;
        public EmailVerifyApiService(IEmailVerifyService emailVerifyService) => (_emailVerifyService) = (emailVerifyService);
        public async Task<Response<EmptyDataResponse>> SendEmailAddressVerifyEmailAsync(string email)
        {
            try
            {
                // A null reply is turned into an exception so it reaches HandleException like a
                // transport error. A null email also throws here, at ToString, and is handled the
                // same way.
                return await _emailVerifyService.SendEmailAddressVerifyEmailAsync(new SendEmailAddressVerifyEmailRequest() { Email = email.ToString() }) ?? throw new Exception();

            }
            catch (Exception ex)
            {
                return HandleException<EmptyDataResponse>(ex);
            }
        }

        public async Task<Response<EmptyDataResponse>> VerifyEmailAsync(string email, string token)
        {
            try
            {
                // Email and token are copied as given. A null reply is converted to an exception,
                // as in the send method.
                return await _emailVerifyService.VerifyEmailAsync(new VerifyEmailRequest() { Email = email, Token = token }) ?? throw new Exception();

            }
            catch (Exception ex)
            {
                return HandleException<EmptyDataResponse>(ex);
            }
        }
    }
}
