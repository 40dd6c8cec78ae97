/*
 * Wraps the user account API for registration screens, turning its status codes into
 * BaseTabletModel results that carry message keys. Registration needs a connection, while the
 * email check calls the API directly.
 */
using bravivan.mobile.data;
using bravivan.mobile.model;
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Identity;

namespace bravivan.mobile;

public class UserClientService : IUserClientService
{
    private readonly IUserClientApiService _userClientApiService;
    private readonly IInternetService _internetService;

    public UserClientService(IUserClientApiService userClientApiService, IInternetService internetService)
    {
        _userClientApiService = userClientApiService;
        _internetService = internetService;
    }

    public async Task<BaseTabletModel<EmptyTabletModel>> RegisterUserAsync(string email, string password, string firstName, string lastName, DateTime dateOfBirth, int gender)
    {
        // The email is normalized before the connectivity check; the names are trimmed, but the
        // password is passed as typed.
        email = email.ToLower().Trim();
        if (await _internetService.IsInternetConnected())
        {
            firstName = firstName.Trim();
            lastName = lastName.Trim();

            var response = await _userClientApiService.CreateAsync(email, password, firstName, lastName,
                dateOfBirth, gender);

            // Each known status maps to its own key, and any other status gets a generic try-again
            // key.
            if(response.StatusCode == (int)ApiUserStatusCodeEnum.Success) return BaseTabletModel<EmptyTabletModel>.Success(null);
            if (response.StatusCode == (int)ApiUserStatusCodeEnum.InvalidInput) return BaseTabletModel<EmptyTabletModel>.Fail("error.message.invalid.input");
            if (response.StatusCode == (int)ApiUserStatusCodeEnum.UserAlreadyExist) return BaseTabletModel<EmptyTabletModel>.Fail("error.message.user.already.exist");
            
            return BaseTabletModel<EmptyTabletModel>.Fail("error.message.error.please.try.againg.later");
        }

        return BaseTabletModel<EmptyTabletModel>.Fail("error.message.no.internet.message");
    }

    public async Task<BaseTabletModel<EmptyTabletModel>> ValidateEmailToRegister(string email)
    {
        // The email goes out exactly as given, without the lowercasing and trimming
        // RegisterUserAsync applies.
        Response<GetDataResponse> response = await _userClientApiService.GetByEmailAsync(email);
        
        // A successful lookup means the email is taken, so registration is refused; a 404 means
        // the email is free.
        if (response.IsSuccessful) 
            return BaseTabletModel<EmptyTabletModel>.Fail("error.message.account.already.exist");

        if (!response.IsSuccessful && response.StatusCode == 404) 
            return BaseTabletModel<EmptyTabletModel>.Success(null);
        
        // Any other failure returns the response's first error message.
        return BaseTabletModel<EmptyTabletModel>.Fail(response.Error.Errors.FirstOrDefault());
    }
}
