namespace bravivan.mobile;

/// <summary>
/// The signed-in user and mass unit for the app's lifetime (one instance): pages and services read
/// them after sign-in (Account/Sync sets them).
/// </summary>
public class LoginState
{
    public bool IsLoggedIn { get; private set; }

    public model.User? User { get; private set; }

    public model.UserUnit? UserUnit { get; private set; }

    /// <summary>
    /// The user's time zone, looked up once by TimeZoneService.
    /// </summary>
    public TimeZoneInfo? TimeZoneInfo { get; set; }

    /// <summary>
    /// "M" or "F", as 006's RatingConfig keys its bands; User.Gender is 1 for male, 2 for female.
    /// </summary>
    public string Gender => User?.Gender switch { 1 => "M", 2 => "F", _ => string.Empty };

    /// <summary>
    /// Whole years since DateOfBirth; an unset date of birth gives an age far over 99.
    /// </summary>
    public int Age
    {
        get
        {
            if (User is null) return 0;
            var today = DateTime.Today;
            var age = today.Year - User.DateOfBirth.Year;
            return User.DateOfBirth.Date > today.AddYears(-age) ? age - 1 : age;
        }
    }

    public void SetLogin(bool isLoggedIn, model.User? user)
    {
        IsLoggedIn = isLoggedIn;
        User = user;
        // Another user may live in another time zone.
        TimeZoneInfo = null;
    }

    public void SetUnit(model.UserUnit unit)
    {
        UserUnit = unit;
    }
}
