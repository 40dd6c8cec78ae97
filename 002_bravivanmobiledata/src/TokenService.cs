using System.Globalization;
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Identity;
using bravivan.shared.api.contract.service.MobileApi;
using bravivan.shared.security;
using Grpc.Core;
using Grpc.Net.Client;
using ProtoBuf.Grpc.Client;
using Sentry;

namespace bravivan.mobile.data;

/// <summary>
/// Has the tokens the interceptors put on each call: the user token for the signed-in user and the
/// app token for calls made before sign-in. Each is kept in the token table until a minute before
/// it expires.
/// </summary>
public class TokenService : BaseApiService, ITokenService
{
    private readonly ITokenDatabaseService _tokenDatabaseService;
    private readonly IUserDatabaseService _userDatabaseService;

    public TokenService(ITokenDatabaseService tokenDatabaseService, IUserDatabaseService userDatabaseService)
    {
        _tokenDatabaseService = tokenDatabaseService;
        _userDatabaseService = userDatabaseService;
    }

    public async Task<Response<AuthenticateDataResponse>> GetLoginTokenResponseAsync(string username, string password)
    {
        try
        {
            return await AuthenticateAsync(username, password, true) ?? throw new Exception();
        }
        catch (Exception ex)
        {
            return HandleException<AuthenticateDataResponse>(ex);
        }
    }

    /// <summary>
    /// The stored token, else a new one: the user token from the stored credentials, the app token
    /// from the day's key. Null when none can be had; the call then goes out without one and fails
    /// as unauthenticated.
    /// </summary>
    public async Task<string> PopulateTokenAsync(bool isUserToken)
    {
        var token = await _tokenDatabaseService.GetAsync(isUserToken);
        if (!string.IsNullOrEmpty(token))
            return token;

        try
        {
            Response<AuthenticateDataResponse> response;
            if (isUserToken)
            {
                var user = await _userDatabaseService.GetUserAsync();
                if (user is null)
                    return null;
                response = await AuthenticateAsync(EncryptionHelper.GetPlainText(user.Email), EncryptionHelper.GetPlainText(user.Password), true);
            }
            else
            {
                response = await AuthenticateAsync(string.Empty, KeyService.GenerateKey(), false);
            }

            return response is not null && response.IsSuccessful ? response.Data?.Token : null;
        }
        catch (Exception ex)
        {
            SentrySdk.CaptureException(ex);
            return null;
        }
    }

    /// <summary>
    /// Calls the Mobile API on a channel of its own with no interceptor, since the interceptors
    /// call this service, and stores a token it gets. Expiration is an ISO-8601 UTC date.
    /// </summary>
    private async Task<Response<AuthenticateDataResponse>> AuthenticateAsync(string email, string password, bool isUserToken)
    {
        using var channel = GrpcChannel.ForAddress(SystemConstants.MobileApiUrl, SystemConstants.GetGrpcChannelOptions());
        var authenticateService = channel.CreateGrpcService<IAuthenticateService>();
        var response = await authenticateService.AuthenticateAsync(
            new GetUserByEmailPasswordRequest { Email = email, Password = password },
            new CallOptions(deadline: DateTime.UtcNow.AddSeconds(SystemConstants.GRPCDeadLineInSecond)));

        if (response is not null && response.IsSuccessful && response.Data is not null)
        {
            var expiration = DateTime.Parse(response.Data.Expiration, CultureInfo.InvariantCulture,
                DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
            await _tokenDatabaseService.CreateAsync(response.Data.Token, expiration, isUserToken);
        }

        return response;
    }
}
