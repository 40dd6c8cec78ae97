using bravivan.mobile.api.Tests;
using bravivan.mobile.data;
using bravivan.mobile.data.Database;
using Microsoft.Maui.Storage;

namespace bravivan.mobile.Tests;

/// <summary>
/// Sign-in and the rules around it, through the app's services as MauiProgram registers them,
/// against the Mobile API stand-in.
/// </summary>
[Collection(MobileApiCollection.Name)]
public class AccountTests(MobileApiFixture api)
{
    /// <summary>
    /// The weak passwords in A_password_must_be_given_and_strong are variants of this one.
    /// </summary>
    private const string Password = "Secret#2024";

    /// <summary>An account made through the app's register service; confirmed as if the mailed code was entered.</summary>
    private async Task<string> RegisterAsync(TestApp app, bool confirmed)
    {
        // A new GUID in each address keeps accounts apart, because the store outlives each test
        // and is shared across the collection.
        var email = $"ann{Guid.NewGuid():N}@example.com";
        Assert.True((await app.Get<IUserClientService>().RegisterUserAsync(email, Password, "Ann", "Lee", new DateTime(1985, 2, 3), 2)).IsSuccessful);
        // The store's Sync lock is taken because every read and write of the store must hold it,
        // and the server may be serving calls at the same time.
        lock (api.Store.Sync)
            api.Store.FindUser(email).EmailConfirmed = confirmed;
        return email;
    }

    [Fact]
    public async Task Sign_in_stores_the_user_with_encrypted_credentials_once()
    {
        using var app = await TestApp.StartAsync();
        var users = app.Get<IUserService>();
        var email = await RegisterAsync(app, confirmed: true);

        // The leading space and upper case still reach the same account, because the store's
        // FindUser trims and lower-cases the email before matching.
        var first = await users.LoginUserAsync(" " + email.ToUpper(), Password);
        var again = await users.LoginUserAsync(email, Password);

        Assert.True(first.IsSuccessful && again.IsSuccessful);
        // Two successful sign-ins of one account must leave exactly one local user row.
        var stored = Assert.Single(app.Get<MobileDbContext>().User.ToList());
        // Email and password are stored encrypted, so they are compared after
        // EncryptionHelper.GetPlainText.
        Assert.Equal((email, Password), (EncryptionHelper.GetPlainText(stored.Email), EncryptionHelper.GetPlainText(stored.Password)));
        Assert.Equal(api.Store.FindUser(email).UserId, stored.CloudUserId);

        // AutoMapperConfig's check passed when MauiProgram registered it; the stored email maps to plain text.
        var user = (await users.GetUserAsync()).Data;
        Assert.Equal((email, "Ann", (short)2, new DateTime(1985, 2, 3)), (user.Email, user.FirstName, user.Gender, user.DateOfBirth));
    }

    [Fact]
    public async Task Sign_in_refuses_a_wrong_password_sends_an_unconfirmed_email_to_verify_and_needs_internet()
    {
        using var app = await TestApp.StartAsync();
        var users = app.Get<IUserService>();
        var unconfirmed = await RegisterAsync(app, confirmed: false);
        var confirmed = await RegisterAsync(app, confirmed: true);

        // Each failure gives its own message key: an unconfirmed account, a wrong password, and no
        // network while the correct password is used.
        Assert.Equal("error.message.confirm.email.address", (await users.LoginUserAsync(unconfirmed, Password)).Message);
        Assert.Equal("error.message.incorrect.credentials", (await users.LoginUserAsync(confirmed, "Wrong#2024")).Message);
        using (TestApp.Offline())
            Assert.Equal("error.message.no.internet.message", (await users.LoginUserAsync(confirmed, Password)).Message);

        // No sign-in above succeeded, so there is no local user to read.
        Assert.False((await users.GetUserAsync()).IsSuccessful);
    }

    [Fact]
    public async Task A_password_must_be_given_and_strong()
    {
        using var app = await TestApp.StartAsync();
        var users = app.Get<IUserService>();

        Assert.Null(users.ValidatePassword(Password));
        Assert.Equal("error.message.password.mandatory", users.ValidatePassword("  "));
        // Each is this password with one trait changed: shorter, no upper case, no lower case, no
        // digit, no symbol, or a space inside.
        foreach (var weak in new[] { "Sec#24a", "secret#2024", "SECRET#2024", "Secret#abcd", "Secret2024", "Secret #2024" })
            Assert.Equal("error.message.password.strength.desc", users.ValidatePassword(weak));
    }

    [Fact]
    public async Task The_mass_unit_is_the_stored_one_else_the_default()
    {
        using var app = await TestApp.StartAsync();
        var units = app.Get<IUserUnitService>();
        var userId = Guid.NewGuid();

        // With no stored unit for this new id the default is kilograms with formula 1; after a row
        // is created with mass unit 2, pounds is returned.
        Assert.Equal(("kilogram", "kg", 1f), Unit(await units.GetMassUnitAsync(userId)));
        await app.Get<IUserUnitDatabaseService>().CreateAsync(userId, null, 2, null);
        var pounds = await units.GetMassUnitAsync(userId);
        Assert.Equal(("pounds", "lb", 2), (pounds.UnitName, pounds.UnitSymbol, pounds.MassUnitId));

        static (string, string, float) Unit(model.UserUnit unit) => (unit.UnitName, unit.UnitSymbol, unit.Formula);
    }

    [Fact]
    public async Task The_app_locks_after_ten_failures_until_the_hour_is_over()
    {
        using var app = await TestApp.StartAsync();

        // Ten failures leave the app unlocked; the eleventh locks it for 60 minutes, and Clear
        // does not lift that lock.
        for (var i = 0; i < 10; i++)
            SecurityService.IncrementCount(SecurityService.BlockAction.App);
        Assert.Equal(0, SecurityService.GetBlockedMinutes(SecurityService.BlockAction.App));

        SecurityService.IncrementCount(SecurityService.BlockAction.App);
        SecurityService.Clear();
        Assert.Equal(60, SecurityService.GetBlockedMinutes(SecurityService.BlockAction.App));

        // Backdating the last block time by 61 minutes puts the lock in the past, and one more
        // failure afterwards does not lock the app again.
        Preferences.Default.Set("Secure-App-LastBlockTime", DateTime.Now.AddMinutes(-61));
        Assert.Equal(0, SecurityService.GetBlockedMinutes(SecurityService.BlockAction.App));
        SecurityService.IncrementCount(SecurityService.BlockAction.App);
        Assert.Equal(0, SecurityService.GetBlockedMinutes(SecurityService.BlockAction.App));
    }
}
