/*
 * API calls to send an address-verification email and to confirm an email with a token.
 */
using System.Threading.Tasks;
using bravivan.shared.api.contract.model;

namespace bravivan.mobile.data;

public interface IEmailVerifyApiService
{
    Task<Response<EmptyDataResponse>> SendEmailAddressVerifyEmailAsync(string email);
    Task<Response<EmptyDataResponse>> VerifyEmailAsync(string email, string token);
}
