/*
 * Keeps the signed-in user in the local database and changes it through the user API.
 * LoginUserAsync signs in at the server, then updates the local row matching the encrypted email
 * or creates one. SetPasswordAsync and UpdateUserAsync need that row's CloudUserId, and they
 * change the server first and the local copy second. Every failure comes back as a BaseTabletModel
 * holding a localizer key. Any exception is sent to Sentry and turned into the generic try-later
 * key instead of being thrown.
 */
using System.Globalization;
using AutoMapper;
using bravivan.mobile.data;
using bravivan.mobile.model;
using Sentry;

namespace bravivan.mobile;

/// <summary>
/// The signed-in user: kept in the local database (email and password encrypted, so TokenService
/// can renew the user token) and changed through the Mobile API. Messages are localizer keys.
/// </summary>
public class UserService : IUserService
{
    private readonly IUserApiService _userApiService;
    private readonly IUserDatabaseService _userDatabaseService;
    private readonly IInternetService _internetService;
    private readonly IMapper _mapper;

    public UserService(IUserApiService userApiService, IUserDatabaseService userDatabaseService, IInternetService internetService, IMapper mapper)
    {
        _userApiService = userApiService;
        _userDatabaseService = userDatabaseService;
        _internetService = internetService;
        _mapper = mapper;
    }

    public async Task<BaseTabletModel<User>> GetUserAsync()
    {
        var user = await LoginFromDbAsync();
        // With no local row, the result is the not-found key, which callers such as Splash read as
        // nobody being signed in.
        return user == null ? BaseTabletModel<User>.Fail("error.message.user.not.found") : BaseTabletModel<User>.Success(user);
    }

    public async Task<User> LoginFromDbAsync()
    {
        var user = await _userDatabaseService.GetUserAsync();
        return user == null ? null : _mapper.Map<User>(user);
    }

    public async Task<BaseTabletModel<User>> LoginUserAsync(string email, string password)
    {
        try
        {
            if (!await _internetService.IsInternetConnected())
                return BaseTabletModel<User>.Fail("error.message.no.internet.message");

            email = email.ToLower().Trim();
            var response = await _userApiService.LoginUserAsync(email, password);

            // A missing response carries status code 0, since there is none to report.
            if (response == null || !response.IsSuccessful || response.Data == null)
                return BaseTabletModel<User>.Fail("error.message.incorrect.credentials", response?.StatusCode ?? 0);

            // The account exists but its email is not verified yet: the caller goes to verification.
            if (!response.Data.EmailConfirmed)
                return BaseTabletModel<User>.Fail("error.message.confirm.email.address");

            var data = response.Data;
            // The API gives the date of birth as day-month-year text, so "07-03-1990" is 7 March
            // 1990. Any other format throws, and the catch turns that into the generic failure.
            var dateOfBirth = DateTime.ParseExact(data.DateOfBirth, "dd-MM-yyyy", CultureInfo.InvariantCulture);
            var encryptedEmail = EncryptionHelper.GetEncryptedText(email);
            var encryptedPassword = EncryptionHelper.GetEncryptedText(password);

            // UpdateByEmailAsync returns null when no stored row has this encrypted email, and
            // only then is a row created. The new row gets a fresh local Guid and the server's
            // UserId, which must parse as a Guid or the catch takes over.
            var user = await _userDatabaseService.UpdateByEmailAsync(encryptedEmail, encryptedPassword, data.FirstName, data.LastName,
                           dateOfBirth, data.Gender, false, false, false, false, false, false, null, null, false, null, null, null, false, data.Roles)
                       ?? await _userDatabaseService.CreateAsync(encryptedEmail, encryptedPassword, data.FirstName, data.LastName,
                           dateOfBirth, data.Gender, Guid.NewGuid(), Guid.Parse(data.UserId), false, false, false, false, false, null, null,
                           false, null, null, null, false, false, data.Roles);

            return BaseTabletModel<User>.Success(_mapper.Map<User>(user));
        }
        catch (Exception ex)
        {
            SentrySdk.CaptureException(ex);
        }

        return BaseTabletModel<User>.Fail("error.message.error.please.try.againg.later");
    }

    public async Task<BaseTabletModel<EmptyTabletModel>> SetPasswordAsync(string password)
    {
        try
        {
            if (!await _internetService.IsInternetConnected())
                return BaseTabletModel<EmptyTabletModel>.Fail("error.message.no.internet.message");

            var user = await _userDatabaseService.GetUserAsync();
            if (user?.CloudUserId == null)
                return BaseTabletModel<EmptyTabletModel>.Fail("error.message.user.not.found");

            // The server is changed first, so a password it refuses never replaces the stored one.
            var response = await _userApiService.SetPasswordAsync(user.CloudUserId.Value, password);
            if (!response.IsSuccessful)
                return BaseTabletModel<EmptyTabletModel>.Fail(ErrorKey(response.Error), response.StatusCode);

            // The stored password renews the user token, so it follows the change.
            await _userDatabaseService.SetPasswordAsync(EncryptionHelper.GetEncryptedText(password), false);
            return BaseTabletModel<EmptyTabletModel>.Success(null);
        }
        catch (Exception ex)
        {
            SentrySdk.CaptureException(ex);
        }

        return BaseTabletModel<EmptyTabletModel>.Fail("error.message.error.please.try.againg.later");
    }

    public async Task<BaseTabletModel<User>> UpdateUserAsync(string firstName, string lastName, DateTime dateOfBirth, int gender)
    {
        try
        {
            if (!await _internetService.IsInternetConnected())
                return BaseTabletModel<User>.Fail("error.message.no.internet.message");

            var user = await _userDatabaseService.GetUserAsync();
            if (user?.CloudUserId == null)
                return BaseTabletModel<User>.Fail("error.message.user.not.found");

            // The trimmed names go to both the server and the local row, so the two stay equal; a
            // null name stays null.
            firstName = firstName?.Trim();
            lastName = lastName?.Trim();
            var response = await _userApiService.UpdateAsync(user.CloudUserId.Value, firstName, lastName, dateOfBirth, gender);
            // 1001 (the user token is no longer accepted) makes the caller log out.
            if (!response.IsSuccessful)
                return BaseTabletModel<User>.Fail(ErrorKey(response.Error), response.StatusCode);

            // The local row changes only after the server has accepted the change.
            user = await _userDatabaseService.UpdateUserAsync(firstName, lastName, dateOfBirth, gender, false);
            return BaseTabletModel<User>.Success(_mapper.Map<User>(user));
        }
        catch (Exception ex)
        {
            SentrySdk.CaptureException(ex);
        }

        return BaseTabletModel<User>.Fail("error.message.error.please.try.againg.later");
    }

    /// <summary>
    /// Null when the password is acceptable; else the key of the message to show. The rules are the
    /// ones the register pages list.
    /// </summary>
    public string ValidatePassword(string password)
    {
        if (string.IsNullOrWhiteSpace(password)) return "error.message.password.mandatory";

        // For example, "Abcdef1!" passes: 8 characters, with a lower-case letter, an upper-case
        // letter, a digit and the symbol "!", and no space. "Abcdefg1" fails for lack of a symbol,
        // and "Abc def1!" fails for its space. The checks use char's Unicode categories, so
        // letters outside ASCII count too.
        if (password.Length < 8
            || !password.Any(char.IsLower)
            || !password.Any(char.IsUpper)
            || !password.Any(char.IsDigit)
            || !password.Any(c => !char.IsLetterOrDigit(c) && !char.IsWhiteSpace(c))
            || password.Any(char.IsWhiteSpace))
            return "error.message.password.strength.desc";

        return null;
    }

    /// <summary>
    /// The server's message when it is meant to be shown, else the generic one.
    /// </summary>
    private static string ErrorKey(shared.api.contract.model.Error error)
    {
        // The first entry of Errors is shown only when IsShow is true. A null error, an IsShow of
        // false, or a null or empty Errors list all give the generic key.
        return error?.IsShow == true ? error.Errors?.FirstOrDefault() ?? "error.message.error.please.try.againg.later"
                                     : "error.message.error.please.try.againg.later";
    }
}
