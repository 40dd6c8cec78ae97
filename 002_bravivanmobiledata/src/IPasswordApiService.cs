/*
 * API call that starts a forgotten-password request for an email.
 */
using System.Threading.Tasks;
using bravivan.shared.api.contract.model;

namespace bravivan.mobile.data;

public interface IPasswordApiService
{
    Task<Response<EmptyDataResponse>> ForgotPasswordAsync(string email);
}
