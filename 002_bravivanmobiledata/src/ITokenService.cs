/*
 * Declares getting an authentication response from a username and password, and getting a token
 * string chosen by the isUserToken flag.
 */
using bravivan.shared.api.contract.model.Identity;
using bravivan.shared.api.contract.model;

namespace bravivan.mobile.data;

public interface ITokenService
{
    Task<Response<AuthenticateDataResponse>> GetLoginTokenResponseAsync(string username, string password);

    Task<string> PopulateTokenAsync(bool isUserToken);
}
