// Stand-in for the backend Mobile API and the identity hub: the in-memory store behind every call.
using System.Globalization;
using System.Net.Mail;
using System.Security.Cryptography;
using bravivan.shared.api.contract.model.Identity;
using bravivan.shared.api.contract.model.Scan;
using bravivan.shared.api.contract.model.User;
using Grpc.Core;
using Microsoft.AspNetCore.Identity;
using ProtoBuf.Grpc;

namespace MobileApi;

public class StoredUser
{
    public Guid UserId { get; } = Guid.NewGuid();
    public string Email { get; set; }
    public string PasswordHash { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public int Gender { get; set; }
    public DateTime DateOfBirth { get; set; }
    public bool EmailConfirmed { get; set; }
    /// <summary>The last verification code "mailed" (printed); null once used.</summary>
    public string EmailCode { get; set; }
    /// <summary>The account's units; a new account takes the store's MassUnitId.</summary>
    public GetUserUnitResponse Unit { get; set; }
    /// <summary>A new account is placed in the United Kingdom (ISO 3166 country 826), in English.</summary>
    public GetUserLocationResponse Location => _location ??= new() { UserLocationId = Guid.NewGuid().ToString(), UserId = UserId.ToString(), CountryId = 826, LocalizationCultureId = "en" };
    private GetUserLocationResponse _location;
    public GetUserProfilePhotoResponse ProfilePhoto { get; set; }
    public List<GetUserGoalResponse> Goals { get; } = new();

    /// <summary>Sets names, birth date (dd-MM-yyyy) and gender (1 male, 2 female); false when any is invalid.</summary>
    public bool SetProfile(string firstName, string lastName, string dateOfBirth, int gender)
    {
        if (string.IsNullOrWhiteSpace(firstName) || string.IsNullOrWhiteSpace(lastName) || gender is not (1 or 2)
            || !DateTime.TryParseExact(dateOfBirth, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var dob)
            || dob >= DateTime.UtcNow.Date)
            return false;
        (FirstName, LastName, DateOfBirth, Gender) = (firstName.Trim(), lastName.Trim(), dob, gender);
        return true;
    }

    public GetDataResponse ToData() => new()
    {
        UserId = UserId.ToString(),
        Email = Email,
        FirstName = FirstName,
        LastName = LastName,
        Gender = Gender,
        DateOfBirth = DateOfBirth.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture),
        EmailConfirmed = EmailConfirmed
    };

    public int AgeOn(DateTime day)
    {
        var age = day.Year - DateOfBirth.Year;
        return DateOfBirth.Date > day.Date.AddYears(-age) ? age - 1 : age;
    }
}

public record StoredReading(Guid UserId, DateTime CreatedDate, bool Deleted, GetReadingResponse Reading);

public class Store(string hubSecurityKey, int massUnitId)
{
    /// <summary>The one date-time format of the contract (UTC), as the app parses it.</summary>
    public const string DateFormat = "dd-MM-yyyy HH:mm:ss";
    public static readonly TimeSpan TokenLifetime = TimeSpan.FromHours(1);

    private readonly PasswordHasher<StoredUser> _hasher = new();
    private readonly Dictionary<string, (Guid? UserId, DateTime Expires)> _tokens = new();

    /// <summary>Every read and write of the store holds this lock.</summary>
    public object Sync { get; } = new();
    public List<StoredUser> Users { get; } = new();
    public List<StoredReading> Readings { get; } = new();
    /// <summary>Kiosk session code → the user now signed in there.</summary>
    public Dictionary<string, Guid> HubLogins { get; } = new();
    /// <summary>The key the identity hub expects (setting IDENTITY_HUB_SECURITY_KEY).</summary>
    public string HubSecurityKey { get; set; } = hubSecurityKey;
    /// <summary>The mass unit new accounts weigh in (setting MASS_UNIT_ID): 1 kilograms, 2 pounds.</summary>
    public int MassUnitId { get; set; } = massUnitId;

    public StoredUser FindUser(string email)
    {
        var key = email?.Trim().ToLowerInvariant();
        return Users.FirstOrDefault(u => u.Email == key);
    }

    public StoredUser FindUser(Guid userId) => Users.FirstOrDefault(u => u.UserId == userId);

    public IEnumerable<StoredReading> LiveReadings => Readings.Where(r => !r.Deleted);

    public static bool IsEmail(string email) => MailAddress.TryCreate(email, out var address) && address.Address == email;

    public void SetPassword(StoredUser user, string password) => user.PasswordHash = _hasher.HashPassword(user, password);

    public bool CheckPassword(StoredUser user, string password) =>
        !string.IsNullOrEmpty(password) && _hasher.VerifyHashedPassword(user, user.PasswordHash, password) != PasswordVerificationResult.Failed;

    /// <summary>A user token when userId is given, else an app token.</summary>
    public AuthenticateDataResponse IssueToken(Guid? userId)
    {
        var token = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
        var expires = DateTime.UtcNow.Add(TokenLifetime);
        _tokens[token] = (userId, expires);
        return new AuthenticateDataResponse { Token = token, Expiration = expires.ToString("o") };
    }

    /// <summary>Ends every token now, as if their time had run out.</summary>
    public void ExpireTokens()
    {
        lock (Sync)
            foreach (var token in _tokens.Keys.ToList())
                _tokens[token] = (_tokens[token].UserId, DateTime.UtcNow);
    }

    /// <summary>"user" calls: the signed-in user of a valid user token, else gRPC status Unauthenticated.</summary>
    public StoredUser RequireUser(CallContext context)
    {
        var userId = RequireToken(context);
        return (userId.HasValue ? FindUser(userId.Value) : null) ?? throw Unauthenticated("A user token is required");
    }

    /// <summary>"app" calls: a valid app or user token, else gRPC status Unauthenticated.</summary>
    public Guid? RequireToken(CallContext context)
    {
        var header = context.RequestHeaders?.GetValue("authorization") ?? "";
        var token = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header[7..].Trim() : "";
        lock (Sync)
            if (_tokens.TryGetValue(token, out var entry) && entry.Expires > DateTime.UtcNow)
                return entry.UserId;
        throw Unauthenticated("Missing, unknown or expired token");
    }

    private static RpcException Unauthenticated(string detail) => new(new Status(StatusCode.Unauthenticated, detail));

    /// <summary>What a real server would mail goes to the console.</summary>
    public static string MailCode(string email, string what)
    {
        var code = RandomNumberGenerator.GetInt32(0, 1_000_000).ToString("D6");
        Console.WriteLine($"[mail] {what} for {email}: {code}");
        return code;
    }
}
