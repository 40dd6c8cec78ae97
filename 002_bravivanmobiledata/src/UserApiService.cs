/*
 * Wraps the remote user service for login, profile update and password change. Login first obtains
 * a token and only then asks the user service for the user's data. The other calls map thrown
 * exceptions and null replies to failed Responses through BaseApiService.
 */
using System;
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Identity;
using bravivan.shared.api.contract.service.MobileApi;
using Sentry;

namespace bravivan.mobile.data;

public class UserApiService : BaseApiService, IUserApiService
{
    private IUserService _userService;
    private ITokenService _tokenService;

    public UserApiService(IUserService userService, ITokenService tokenService)
    {
        _userService = userService;
        _tokenService = tokenService;
    }

    public async Task<Response<GetDataResponse>> LoginUserAsync(string email, string password)
    {
        var loginTokenResponse = await _tokenService.GetLoginTokenResponseAsync(email, password);

        // User data is requested only after a successful token response that carries data, and the
        // token call's StatusCode replaces the one on the user data response.
        if (loginTokenResponse is not null && loginTokenResponse.IsSuccessful && loginTokenResponse.Data is not null)
        {
            try
            {
                var getDataResponse = await _userService.GetAsync();
                getDataResponse.StatusCode = loginTokenResponse.StatusCode;
                return getDataResponse;
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);
                // An exception here is reported to Sentry and the method returns null rather than
                // a failed Response, so callers must check for null.
                return null;
            }
        }

        var response = new Response<GetDataResponse>();

        // On a failed token call the token response's status, error and success flag are copied;
        // if no token response came back, a default Response is returned.
        if (loginTokenResponse is not null)
        {
            response.StatusCode = loginTokenResponse.StatusCode;
            response.Error = loginTokenResponse.Error;
            response.IsSuccessful = loginTokenResponse.IsSuccessful;
        }

        return response;
    }

    public async Task<Response<GetDataResponse>> UpdateAsync(Guid userId, string firstName, string lastName, DateTime dateOfBirth,
        int gender)
    {
        try
        {
            var response = await _userService.UpdateAsync(new UpdateUserRequest
            {
                FirstName = firstName,
                LastName = lastName,
                Gender = gender,
                DateOfBirth = dateOfBirth.ToString("dd-MM-yyyy"),
                UserId = userId.ToString()
            });

            // A null reply is turned into an exception so that it reaches HandleException and
            // comes back as an Unknown failure.
            if (response == null)
                throw new Exception();

            return response;
        }
        catch (Exception ex)
        {
            return HandleException<GetDataResponse>(ex);
        }
    }

    public async Task<Response<EmptyDataResponse>> SetPasswordAsync(Guid userId, string newPassword)
    {
        try
        {
            return await _userService.SetPasswordAsync(new SetUserPasswordRequest
            {
                Password = newPassword,
                UserId = userId.ToString(),
            }) ?? throw new Exception();
        }
        catch (Exception ex)
        {
            return HandleException<EmptyDataResponse>(ex);
        }
    }
}
