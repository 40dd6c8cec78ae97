// Stand-in for the backend Mobile API: tokens, accounts, email verification, password reset and location.
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.Identity;
using bravivan.shared.api.contract.service.MobileApi;
using bravivan.shared.security;
using ProtoBuf.Grpc;

namespace MobileApi;

public class AuthenticateService(Store store) : IAuthenticateService
{
    public Task<Response<AuthenticateDataResponse>> AuthenticateAsync(GetUserByEmailPasswordRequest request, CallContext context = default)
    {
        lock (store.Sync)
        {
            // No email: the app token, for today's KeyService key as the password.
            if (string.IsNullOrEmpty(request.Email))
                return Task.FromResult(request.Password == KeyService.GenerateKey()
                    ? Response<AuthenticateDataResponse>.Success(store.IssueToken(null))
                    : Response<AuthenticateDataResponse>.Fail("error.message.incorrect.credentials", 401, true));

            var user = store.FindUser(request.Email);
            return Task.FromResult(user != null && store.CheckPassword(user, request.Password)
                ? Response<AuthenticateDataResponse>.Success(store.IssueToken(user.UserId))
                : Response<AuthenticateDataResponse>.Fail("error.message.incorrect.credentials", 401, true));
        }
    }
}

public class UserService(Store store) : IUserService
{
    public Task<Response<GetDataResponse>> GetByEmailAsync(GetUserByEmailRequest request, CallContext context = default)
    {
        lock (store.Sync)
        {
            store.RequireToken(context);
            var user = store.FindUser(request.Email);
            return Task.FromResult(user == null
                ? Response<GetDataResponse>.Fail("error.message.user.not.found", 404, false)
                : Response<GetDataResponse>.Success(user.ToData()));
        }
    }

    /// <summary>StatusCode 1 created, 2 invalid input, 3 already exists (the app's ApiUserStatusCodeEnum).</summary>
    public Task<Response<GetDataResponse>> CreateAsync(CreateUserRequest request, CallContext context = default)
    {
        lock (store.Sync)
        {
            store.RequireToken(context);
            var user = new StoredUser { Email = request.Email?.Trim().ToLowerInvariant(), Unit = new() { MassUnitId = store.MassUnitId } };
            if (!Store.IsEmail(user.Email) || string.IsNullOrEmpty(request.Password)
                || !user.SetProfile(request.FirstName, request.LastName, request.DateOfBirth, request.Gender))
                return Task.FromResult(Response<GetDataResponse>.Fail("error.message.invalid.input", 2, true));
            if (store.FindUser(user.Email) != null)
                return Task.FromResult(Response<GetDataResponse>.Fail("error.message.user.already.exist", 3, true));

            store.SetPassword(user, request.Password);
            store.Users.Add(user);
            Console.WriteLine($"[account] created {user.Email} ({user.UserId}), email not yet confirmed");
            if (request.SendEmailVerificationCode)
                user.EmailCode = Store.MailCode(user.Email, "Email verification code");
            return Task.FromResult(Response<GetDataResponse>.Success(user.ToData(), 1));
        }
    }

    /// <summary>The token's user; EmailConfirmed tells the app whether the email still needs its code.</summary>
    public Task<Response<GetDataResponse>> GetAsync(CallContext context = default)
    {
        lock (store.Sync)
            return Task.FromResult(Response<GetDataResponse>.Success(store.RequireUser(context).ToData()));
    }

    public Task<Response<GetDataResponse>> UpdateAsync(UpdateUserRequest request, CallContext context = default)
    {
        lock (store.Sync)
        {
            var user = store.RequireUser(context);
            return Task.FromResult(user.SetProfile(request.FirstName, request.LastName, request.DateOfBirth, request.Gender)
                ? Response<GetDataResponse>.Success(user.ToData())
                : Response<GetDataResponse>.Fail("error.message.invalid.input", 2, true));
        }
    }

    public Task<Response<EmptyDataResponse>> SetPasswordAsync(SetUserPasswordRequest request, CallContext context = default)
    {
        lock (store.Sync)
        {
            var user = store.RequireUser(context);
            if (string.IsNullOrEmpty(request.Password))
                return Task.FromResult(Response<EmptyDataResponse>.Fail("error.message.password.mandatory", 2, true));
            store.SetPassword(user, request.Password);
            return Task.FromResult(Response<EmptyDataResponse>.Success(new EmptyDataResponse()));
        }
    }
}

public class EmailVerifyService(Store store) : IEmailVerifyService
{
    public Task<Response<EmptyDataResponse>> SendEmailAddressVerifyEmailAsync(SendEmailAddressVerifyEmailRequest request, CallContext context = default)
    {
        lock (store.Sync)
        {
            store.RequireToken(context);
            var user = store.FindUser(request.Email);
            if (user == null)
                return Task.FromResult(Response<EmptyDataResponse>.Fail("error.message.user.not.found", 404, true));
            user.EmailCode = Store.MailCode(user.Email, "Email verification code");
            return Task.FromResult(Response<EmptyDataResponse>.Success(new EmptyDataResponse()));
        }
    }

    public Task<Response<EmptyDataResponse>> VerifyEmailAsync(VerifyEmailRequest request, CallContext context = default)
    {
        lock (store.Sync)
        {
            store.RequireToken(context);
            var user = store.FindUser(request.Email);
            if (user?.EmailCode == null || request.Token?.Trim() != user.EmailCode)
                return Task.FromResult(Response<EmptyDataResponse>.Fail("error.message.invalid.verification.code", 400, true));
            user.EmailConfirmed = true;
            user.EmailCode = null;
            Console.WriteLine($"[account] {user.Email} confirmed");
            return Task.FromResult(Response<EmptyDataResponse>.Success(new EmptyDataResponse()));
        }
    }
}

public class PasswordService(Store store) : IPasswordService
{
    public Task<Response<EmptyDataResponse>> ForgotPasswordAsync(ForgotPasswordRequest request, CallContext context = default)
    {
        lock (store.Sync)
        {
            store.RequireToken(context);
            var user = store.FindUser(request.Email);
            if (user == null)
                return Task.FromResult(Response<EmptyDataResponse>.Fail("error.message.user.not.found", 404, true));
            Store.MailCode(user.Email, "Password reset code");
            return Task.FromResult(Response<EmptyDataResponse>.Success(new EmptyDataResponse()));
        }
    }
}

public class UserLocationService(Store store) : IUserLocationService
{
    /// <summary>
    /// The user's location: the app never sends one, so it is the one the account was given.
    /// </summary>
    public Task<Response<GetUserLocationResponse>> GetAsync(GetUserLocationRequest request, CallContext context = default)
    {
        lock (store.Sync)
        {
            return Task.FromResult(Response<GetUserLocationResponse>.Success(store.RequireUser(context).Location));
        }
    }
}
