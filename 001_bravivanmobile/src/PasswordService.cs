/*
 * Sends a password-reset request for an email address and returns a result holding either success
 * or an error key string. Connectivity is checked first, then the address is validated, lowercased
 * and trimmed before the password API is called. API failures, validation failures and thrown
 * exceptions all end in a failed result, so callers never get an exception.
 */
using bravivan.mobile.data;
using bravivan.mobile.model;
using Sentry;
using System.Net.Mail;

namespace bravivan.mobile
{
    public class PasswordService : IPasswordService
    {
        private readonly IPasswordApiService passwordApiService;
        private readonly IInternetService _internetService;
        public PasswordService(IPasswordApiService passwordApiService, IInternetService internetService)
        {
            this.passwordApiService = passwordApiService;
            _internetService = internetService;
        }

        public async Task<BaseTabletModel<EmptyTabletModel>> ForgotPasswordAsync(string email)
        {
            try
            {
                // Checked first, so no validation or request happens while offline.
                if (!await _internetService.IsInternetConnected()) 
                    return BaseTabletModel<EmptyTabletModel>.Fail("error.message.no.internet.message");

                var error = ValidateEmail(email);
                if (error != null) 
                    return BaseTabletModel<EmptyTabletModel>.Fail(error);

                // Validation runs on the raw input before this normalisation, so the 100-character
                // limit also counts any surrounding spaces.
                email = email.ToLower().Trim();

                var response = await passwordApiService.ForgotPasswordAsync(email);

                // Errors marked as not to be shown fall back to the generic key; shown errors use
                // the first server message, or the generic key if the list is missing or empty.
                if (!response.IsSuccessful &&!response.Error.IsShow)
                    return BaseTabletModel<EmptyTabletModel>.Fail("error.message.error.please.try.againg.later");
                else if (!response.IsSuccessful)
                    return BaseTabletModel<EmptyTabletModel>.Fail(response.Error?.Errors?.FirstOrDefault() ?? "error.message.error.please.try.againg.later");
                else
                    return BaseTabletModel<EmptyTabletModel>.Success(null);
            }
            catch (Exception ex) 
            {
                // After reporting, control falls through to the generic failure return below.
                SentrySdk.CaptureException(ex);
                
            }
            return BaseTabletModel<EmptyTabletModel>.Fail("error.message.error.please.try.againg.later");
        }
        /// <summary>
        /// Returns an error key, or null when the address passes. The checks run in order: empty,
        /// trailing dot, parse, then length.
        /// </summary>
        private string ValidateEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email)) return "error.message.email.mandatory";

            if (email.Trim().EndsWith("."))
                return "error.message.invalid.email.address";

            try
            {
                // The constructor serves only as a parse check that throws on malformed input; the
                // instance is discarded.
                var addr = new MailAddress(email);
            }
            catch
            {
                return "error.message.invalid.email.address";
            }

            if (email.Length > 100) return "error.message.email.address.max.lenght";
            return null;
        }

    }
}
