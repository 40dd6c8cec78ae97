/*
 * Wraps the email verification API for the app. Each method checks connectivity first, then calls
 * the API and turns the outcome into a tablet model that holds either success or a localization
 * key for the message to show. Exceptions are sent to Sentry and end in the generic retry-later
 * key, so callers get a model instead of an exception.
 */
using bravivan.mobile.data;
using bravivan.mobile.model;
using bravivan.shared.api.contract.model;

namespace bravivan.mobile
{
    public class EmailVerifyService : IEmailVerifyService
    {
        private IEmailVerifyApiService _emailVerifyApiService;
        private IInternetService _internetService;

        public EmailVerifyService(
            IEmailVerifyApiService emailVerifyApiService,
            IInternetService internetService)
        {
            _emailVerifyApiService = emailVerifyApiService;
            _internetService = internetService;
        }

        public async Task<BaseTabletModel<EmptyTabletModel>> SendEmailAddressVerifyEmailAsync(string email)
        {
            try
            {
                // Offline is checked before any call, so no request is attempted without a
                // network.
                if (!await _internetService.IsInternetConnected())
                {
                    return BaseTabletModel<EmptyTabletModel>.Fail("error.message.no.internet.message");
                }

                Response<EmptyDataResponse> apiResponse = await _emailVerifyApiService.SendEmailAddressVerifyEmailAsync(email);

                // When the API marks its error as one to show, its first error message is passed
                // through. If that error carries no messages, the generic key is used instead.
                if (!apiResponse.IsSuccessful && apiResponse.Error.IsShow)
                {
                    return BaseTabletModel<EmptyTabletModel>.Fail(apiResponse.Error?.Errors?.FirstOrDefault() ?? "error.message.error.please.try.againg.later");
                }

                if (!apiResponse.IsSuccessful)
                {
                    return BaseTabletModel<EmptyTabletModel>.Fail("error.message.error.please.try.againg.later");
                }

                return BaseTabletModel<EmptyTabletModel>.Success(null);
            }
            catch (Exception error)
            {
                SentrySdk.CaptureException(error);
            }

            // Reached only after an exception has been captured.
            return BaseTabletModel<EmptyTabletModel>.Fail("error.message.error.please.try.againg.later");
        }

        public async Task<BaseTabletModel<EmptyTabletModel>> VerifyEmailAsync(string email, string token)
        {
            try
            {
                if (!await _internetService.IsInternetConnected())
                {
                    return BaseTabletModel<EmptyTabletModel>.Fail("error.message.no.internet.message");
                }

                Response<EmptyDataResponse> apiResponse = await _emailVerifyApiService.VerifyEmailAsync(email, token);

                // Any unsuccessful verification, whatever its cause, is reported as an invalid
                // code. The send method differs here, because it can surface the API's own
                // message.
                if (!apiResponse.IsSuccessful)
                {
                    return BaseTabletModel<EmptyTabletModel>.Fail("error.message.invalid.verification.code");
                }

                return BaseTabletModel<EmptyTabletModel>.Success(null);
            }
            catch (Exception error)
            {
                SentrySdk.CaptureException(error);
            }

            return BaseTabletModel<EmptyTabletModel>.Fail("error.message.error.please.try.againg.later");
        }
    }
}
