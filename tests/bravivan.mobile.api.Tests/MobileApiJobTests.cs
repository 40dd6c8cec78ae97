/*
 * Exercises the app's data services one job at a time against the in-process Mobile API server
 * that MobileApiFixture starts for the whole collection. Each test builds its own AppData, a
 * service provider with the app's data registrations and a MobileDbContext on a fresh temporary
 * SQLite file, so local data never carries over between tests. The server's Store is shared,
 * though, which is why every account gets a new GUID-based email. Some steps go around the app:
 * PostReadingAsync posts readings over plain HTTP the way a kiosk does, and several asserts read
 * or change the Store directly to get mailed codes, expire tokens or swap the hub key.
 */
using System.Net.Http.Json;
using bravivan.mobile.data;
using bravivan.mobile.data.Database;
using bravivan.shared.api.contract.model.Scan;
using bravivan.shared.api.contract.model.User;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace bravivan.mobile.api.Tests;

/// <summary>
/// The app's data layer (002's API services and TokenService, as ConfigureDataServices registers them, on
/// a temporary SQLite file) against the Mobile API stand-in.
/// </summary>
[Collection(MobileApiCollection.Name)]
public class MobileApiJobTests(MobileApiFixture fixture)
{
    private const string Password = "Secret#2024";
    /// <summary>
    /// Day-first format used both for dates sent to the server and for parsing the ones it returns,
    /// so a value at midnight reads like 15-06-1990 00:00:00.
    /// </summary>
    private const string DateFormat = "dd-MM-yyyy HH:mm:ss";

    /// <summary>The data services as the app registers them, with MobileDbContext as 001 registers it.</summary>
    private sealed class AppData : IDisposable
    {
        /// <summary>
        /// A new GUID in the name gives each instance its own database file in the temp folder.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), $"mobileapi-test-{Guid.NewGuid():N}.db3");
        private readonly ServiceProvider _provider;

        public AppData()
        {
            var services = new ServiceCollection();
            services.ConfigureDataServices();
            // Both the context and its options are singletons, so every service resolved here
            // shares one MobileDbContext for the life of this provider.
            services.AddEntityFrameworkSqlite().AddDbContext<MobileDbContext>(options => options.UseSqlite($"Data Source={_path}"),
                ServiceLifetime.Singleton, ServiceLifetime.Singleton);
            _provider = services.BuildServiceProvider();
        }

        public T Get<T>() => _provider.GetRequiredService<T>();

        public void Dispose()
        {
            // Disposing the provider closes the context and clearing SQLite's pools drops pooled
            // open handles; without both, File.Delete may fail because the file is still open.
            _provider.Dispose();
            SqliteConnection.ClearAllPools();
            File.Delete(_path);
        }
    }

    private static async Task<string> RegisterAsync(AppData app, DateTime? dateOfBirth = null, int gender = 1)
    {
        var email = $"user{Guid.NewGuid():N}@example.com";
        var created = await app.Get<IUserClientApiService>().CreateAsync(email, Password, "Ann", "Lee", dateOfBirth ?? new DateTime(1990, 6, 15), gender);
        // CreateAsync reports its outcome in StatusCode rather than throwing, and 1 is what the
        // register test sees for a newly created account.
        Assert.Equal(1, created.StatusCode);
        return email;
    }

    private static async Task<(string Email, Guid UserId)> SignInAsync(AppData app)
    {
        var email = await RegisterAsync(app);
        var login = await app.Get<IUserApiService>().LoginUserAsync(email, Password);
        Assert.True(login.IsSuccessful);
        // The login result carries the user id as text; the sync, goal, photo and hub calls take
        // it as a Guid or its string.
        return (email, Guid.Parse(login.Data.UserId));
    }

    /// <summary>As a kiosk sends a reading: JSON over HTTP, for the user's email.</summary>
    private static async Task PostReadingAsync(string email, params (byte Type, float Value)[] measurements)
    {
        using var http = new HttpClient();
        var reading = new CreateReadingRequest { DeviceTypeId = 3, CreatedDate = DateTime.UtcNow.ToString(DateFormat), KioskId = Guid.NewGuid().ToString() };
        // Each (Type, Value) pair becomes one measurement; the date is UTC now in DateFormat, the
        // kiosk id a random GUID, and EnsureSuccessStatusCode fails the test on any non-success
        // reply.
        reading.Measurements.AddRange(measurements.Select(m => new CreateScanMeasurementModel { BodyMetricTypeId = m.Type, BodyMetricValue = m.Value }));
        (await http.PostAsJsonAsync($"{MobileApiFixture.Url}/kiosk/reading?email={Uri.EscapeDataString(email)}", reading)).EnsureSuccessStatusCode();
    }

    [Fact]
    public async Task Register_checks_the_email_creates_the_account_and_verifies_the_mailed_code()
    {
        using var app = new AppData();
        var client = app.Get<IUserClientApiService>();
        var verify = app.Get<IEmailVerifyApiService>();
        var email = $"new{Guid.NewGuid():N}@example.com";

        // Before creation the lookup gives 404. A create with gender 0 gives 2 and creates
        // nothing, since the next create with gender 2 still gets 1 rather than 3; repeating that
        // create then gives 3.
        Assert.Equal(404, (await client.GetByEmailAsync(email)).StatusCode);
        Assert.Equal(2, (await client.CreateAsync(email, Password, "Ann", "Lee", new DateTime(1990, 6, 15), 0)).StatusCode);
        Assert.Equal(1, (await client.CreateAsync(email, Password, "Ann", "Lee", new DateTime(1990, 6, 15), 2)).StatusCode);
        Assert.True((await client.GetByEmailAsync(email)).IsSuccessful);
        Assert.Equal(3, (await client.CreateAsync(email, Password, "Ann", "Lee", new DateTime(1990, 6, 15), 2)).StatusCode);

        Assert.True((await verify.SendEmailAddressVerifyEmailAsync(email)).IsSuccessful);
        Assert.False((await verify.VerifyEmailAsync(email, "wrong")).IsSuccessful);
        // A wrong code is refused; the right one is read from the Store, where the server keeps
        // the code it mailed, and verifying it sets EmailConfirmed.
        Assert.True((await verify.VerifyEmailAsync(email, fixture.Store.FindUser(email).EmailCode)).IsSuccessful);
        Assert.True(fixture.Store.FindUser(email).EmailConfirmed);
    }

    [Fact]
    public async Task Sign_in_fetches_the_user_and_tells_an_unconfirmed_email_a_wrong_password_fails()
    {
        using var app = new AppData();
        var users = app.Get<IUserApiService>();
        var email = await RegisterAsync(app, new DateTime(1985, 2, 3), 2);

        var user = await users.LoginUserAsync(email, Password);
        Assert.True(user.IsSuccessful);
        // The birth date comes back as a day-first string, and EmailConfirmed is false because no
        // code was verified, so login succeeds without confirmation.
        Assert.Equal((email, 2, "03-02-1985", false), (user.Data.Email, user.Data.Gender, user.Data.DateOfBirth, user.Data.EmailConfirmed));

        var wrong = await users.LoginUserAsync(email, "not-the-password");
        Assert.False(wrong.IsSuccessful);
        // A wrong password gives 401 with exactly one error, a localization key rather than a
        // message.
        Assert.Equal(401, wrong.StatusCode);
        Assert.Equal("error.message.incorrect.credentials", wrong.Error.Errors.Single());
    }

    [Fact]
    public async Task A_missing_or_expired_user_token_ends_in_1001()
    {
        using var app = new AppData();
        var sync = app.Get<ISyncLoginApiService>();

        // A random user id that never signed in has no token and gets 1001.
        Assert.Equal(1001, (await sync.GetAsync(Guid.NewGuid(), null)).StatusCode);

        var (_, userId) = await SignInAsync(app);
        // Expiring tokens after a real sign-in gives the same 1001 for a token that exists but is
        // no longer accepted.
        fixture.Store.ExpireTokens();
        Assert.Equal(1001, (await sync.GetAsync(userId, null)).StatusCode);
    }

    [Fact]
    public async Task Sync_brings_a_posted_reading_the_goal_it_completes_the_photo_and_the_unit()
    {
        using var app = new AppData();
        var (email, userId) = await SignInAsync(app);
        // Goal on metric 1 from 80 down to 75; the reading posted below has 74.5 on metric 1, past
        // the target, so sync returns the goal with CompletedDate equal to that reading's date.
        var goal = new CreateUserGoalRequest { BodyMetricTypeId = 1, StartValue = 80, TargetValue = 75, CreatedDate = DateTime.UtcNow.ToString(DateFormat), UserId = userId.ToString() };
        Assert.True((await app.Get<IGoalApiService>().CreateAsync(goal)).IsSuccessful);
        var photo = new CreateUserProfilePhotoRequest { UserId = userId.ToString(), Photo = [1, 2, 3], Thumbnail = [4] };
        Assert.True((await app.Get<IProfilePhotoApiService>().CreateAsync(photo)).IsSuccessful);
        await PostReadingAsync(email, (1, 74.5f), (2, 21.3f), (10, 23.1f), (15, 30));

        // With null as the second argument the posted reading comes back.
        var data = (await app.Get<ISyncLoginApiService>().GetAsync(userId, null)).Data;

        var reading = Assert.Single(data.Readings);
        // Read as SyncService reads it: one bad value would fail the whole sync.
        DateTime.ParseExact(reading.CreatedDate, DateFormat, null);
        Guid.Parse(reading.ReadingId);
        Guid.Parse(reading.KioskId);
        Assert.Equal(74.5f, reading.Measurements.Single(m => m.BodyMetricTypeId == 1).BodyMetricValue);
        Assert.Equal(4, reading.Measurements.Count);
        var syncedGoal = Assert.Single(data.Goals);
        DateTime.ParseExact(syncedGoal.StartDate, DateFormat, null);
        Assert.Equal(reading.CreatedDate, syncedGoal.CompletedDate);
        Assert.Equal(new byte[] { 1, 2, 3 }, data.ProfilePhoto.Photo);
        Assert.Equal(1, data.Unit.MassUnitId);

        // Passing the reading's own CreatedDate returns no readings, so a reading at exactly that
        // time is not sent again; Readings may be null here, hence the empty fallback.
        Assert.Empty((await app.Get<ISyncLoginApiService>().GetAsync(userId, reading.CreatedDate)).Data.Readings ?? []);
    }

    [Fact]
    public async Task Average_is_over_readings_of_the_same_gender_and_age_band()
    {
        using var app = new AppData();
        // Users born in now minus 75 and now minus 73 with gender 1 both fall into the band around
        // age 75, and the gender-2 user is left out, so weights 70 and 90 average to 80 while 50
        // is ignored.
        var bornYear = DateTime.UtcNow.Year - 75;
        await PostReadingAsync(await RegisterAsync(app, new DateTime(bornYear, 1, 10), 1), (1, 70));
        await PostReadingAsync(await RegisterAsync(app, new DateTime(bornYear + 2, 1, 10), 1), (1, 90));
        await PostReadingAsync(await RegisterAsync(app, new DateTime(bornYear, 1, 10), 2), (1, 50));
        // Signs in only so the averages call has a user token; this account posts no reading.
        await SignInAsync(app);

        // Asks for metrics 1 and 12 at age 75 with 175 and "M"; only metric 1 has readings, so a
        // single average comes back.
        var averages = await app.Get<IMeasurementAverageApiService>().GetAveragesAsync([1, 12], 75, 175, "M");

        var weight = Assert.Single(averages.Data);
        Assert.Equal((1, 80f), (weight.BodyMetricTypeId, weight.AverageValue));
    }

    [Fact]
    public async Task Hub_logins_record_the_kiosk_session_with_the_right_key_and_are_refused_with_a_wrong_one()
    {
        using var app = new AppData();
        var (_, userId) = await SignInAsync(app);
        var hub = app.Get<IIdentityHubApiService>();
        var store = fixture.Store;

        // Both hub logins succeed with the matching key and record the user id under each kiosk id
        // in HubLogins.
        Assert.True(await hub.LoginUsingIdentityAsync("kiosk-1", userId.ToString()));
        Assert.True(await hub.LoginUsingWebsiteAsync("kiosk-2", userId.ToString()));
        Assert.Equal(userId, store.HubLogins["kiosk-1"]);
        Assert.Equal(userId, store.HubLogins["kiosk-2"]);

        // The Store is shared by every test in the collection, so the changed key is put back in
        // the finally even when an assert fails.
        var key = store.HubSecurityKey;
        store.HubSecurityKey = "another key";
        try
        {
            Assert.False(await hub.LoginUsingIdentityAsync("kiosk-3", userId.ToString()));
            Assert.False(await hub.LoginUsingWebsiteAsync("kiosk-4", userId.ToString()));
        }
        finally
        {
            store.HubSecurityKey = key;
        }
        // Refused logins leave no entry for their kiosk ids.
        Assert.False(store.HubLogins.ContainsKey("kiosk-3") || store.HubLogins.ContainsKey("kiosk-4"));
    }
}
