/*
 * Drives the app's start, register, verify-email, login, sync, notice, profile, password, logout
 * and privacy pages as a user would. Each Blazor page is rendered in a bUnit context whose
 * unresolved services fall back to a freshly started TestApp. Accounts are made through the app's
 * own register service and then changed directly in the shared MobileApiFixture store, under its
 * Sync lock, to mark them confirmed or to expire their tokens. Results are read from the
 * navigation path, the Alert JS calls recorded by loose interop, and the local database and
 * preferences file on disk. All tests share one fixture through the xUnit collection, so every
 * account uses a fresh random email.
 */
using System.Net.Http.Json;
using bravivan.mobile.api.Tests;
using bravivan.mobile.Components;
using bravivan.mobile.Components.Pages;
using bravivan.mobile.Components.Pages.Account;
using bravivan.mobile.Components.Pages.Bravivan;
using bravivan.mobile.Components.Pages.Legal;
using bravivan.mobile.Components.Pages.Register;
using bravivan.mobile.data;
using bravivan.mobile.data.Database;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebView.Maui;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using NotSupported = bravivan.mobile.Components.Pages.Device.NotSupported;
using RegisterAccount = bravivan.mobile.Components.Pages.Register.Account;
using RegisterProfile = bravivan.mobile.Components.Pages.Register.Profile;
using UserProfile = bravivan.mobile.Components.Pages.User.Profile;
using ChangePassword = bravivan.mobile.Components.Pages.User.ChangePassword;

#pragma warning disable CS0618 // App sets Application.MainPage

namespace bravivan.mobile.Tests;

/// <summary>
/// Jobs 1–3, 5–7, 9, 10, 17, 19, 22 and 23: start, account and settings screens driven as a user does,
/// on the app's own services and the Mobile API stand-in.
/// </summary>
[Collection(MobileApiCollection.Name)]
public class JobAccountTests(MobileApiFixture api)
{
    /// <summary>
    /// RegisterAsync, SignInAsync and the login steps all use this password, so any page or service
    /// can sign in again with it.
    /// </summary>
    private const string Password = "Secret#2024";

    /// <summary>
    /// Loose interop lets pages call JavaScript with no setup and records every call, which is what
    /// Alert reads back. The fallback provider gives the pages the app's own services.
    /// </summary>
    private static BunitContext Context(TestApp app)
    {
        var ctx = new BunitContext();
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        ctx.Services.AddFallbackServiceProvider(app.Services);
        return ctx;
    }

    /// <summary>The pages' IStringLocalizer&lt;TextResource&gt; (TextResource is internal to the app).</summary>
    private static IStringLocalizer Texts(TestApp app) => app.Get<IStringLocalizerFactory>()
        .Create(typeof(MauiProgram).Assembly.GetType("bravivan.mobile.Resources.Resource.Text.TextResource", true)!);

    /// <summary>Where the app now is, relative to its base ("" is Home).</summary>
    private static string Path(BunitContext ctx)
    {
        var navigation = ctx.Services.GetRequiredService<NavigationManager>();
        // ToBaseRelativePath strips the base URI, so Home reads as the empty string and other
        // pages read without a leading slash, such as "account/sync".
        return navigation.ToBaseRelativePath(navigation.Uri);
    }

    private static void Go(BunitContext ctx, string uri) => ctx.Services.GetRequiredService<NavigationManager>().NavigateTo(uri);

    /// <summary>Title and message of the last alert shown.</summary>
    private static (object, object) Alert(BunitContext ctx) => ctx.JSInterop.Invocations["Alert"].Last().Arguments is var a ? (a[0], a[1]) : default;

    /// <summary>
    /// Raises the change event on the index-th match, as a browser does after typing or choosing.
    /// The index picks among several matches, such as the three date selects.
    /// </summary>
    private static Task Fill<T>(IRenderedComponent<T> page, string selector, object value, int index = 0) where T : IComponent =>
        page.FindAll(selector)[index].ChangeAsync(new ChangeEventArgs { Value = value });

    /// <summary>
    /// Clicks the index-th match. An empty MouseEventArgs is enough for handlers that use none of
    /// its details.
    /// </summary>
    private static Task Click<T>(IRenderedComponent<T> page, string selector, int index = 0) where T : IComponent =>
        page.FindAll(selector)[index].ClickAsync(new());

    /// <summary>The preferences as the platform stand-in keeps them on disk.</summary>
    private static string PreferencesFile() => File.ReadAllText(System.IO.Path.Combine(FileSystem.AppDataDirectory, "preferences.json"));

    /// <summary>A read of the local database as it is now on disk.</summary>
    private static T Db<T>(TestApp app, Func<MobileDbContext, T> query)
    {
        // A fresh scope gives a new MobileDbContext, so the query reads what was saved rather than
        // entities already tracked by another context.
        using var scope = app.Services.CreateScope();
        return query(scope.ServiceProvider.GetRequiredService<MobileDbContext>());
    }

    /// <summary>An account made through the app's register service; confirmed as if the mailed code was entered.</summary>
    private async Task<string> RegisterAsync(TestApp app, bool confirmed = true)
    {
        // The random suffix keeps each account unique in the store that all tests in the
        // collection share.
        var email = $"ann{Guid.NewGuid():N}@example.com";
        // Registers through the app's client service, so the account exists at the Mobile API
        // exactly as the register pages would create it.
        Assert.True((await app.Get<IUserClientService>().RegisterUserAsync(email, Password, "Ann", "Lee", new DateTime(1985, 2, 3), 2)).IsSuccessful);
        // The store is also changed by the API's request handling, so it is only touched under its
        // Sync lock. Setting EmailConfirmed takes the place of entering the mailed code.
        lock (api.Store.Sync)
            api.Store.FindUser(email).EmailConfirmed = confirmed;
        return email;
    }

    /// <summary>A confirmed account signed in, with LoginState set as the Sync page sets it.</summary>
    private async Task<string> SignInAsync(TestApp app)
    {
        var email = await RegisterAsync(app);
        // LoginUserAsync saves the user and tokens locally. Passing its Data to LoginState does
        // what the Sync page does, so pages that read LoginState see a signed-in user without Sync
        // being rendered.
        app.Get<LoginState>().SetLogin(true, (await app.Get<IUserService>().LoginUserAsync(email, Password)).Data);
        return email;
    }

    [Fact]
    public async Task Start_shows_the_app_page_and_goes_from_home_to_the_splash()
    {
        using var app = await TestApp.StartAsync();
        // MainPage belongs to the UI thread, so it is read through MainThread.
        var page = await MainThread.InvokeOnMainThreadAsync(() => ((Application)app.Get<IApplication>()).MainPage);
        var view = Assert.IsType<BlazorWebView>(Assert.IsType<MainPage>(page).Content);
        // The web view must host index.html and must have Routes as its single root component.
        Assert.Equal(("wwwroot/index.html", typeof(Routes)), (view.HostPage, Assert.Single(view.RootComponents).ComponentType));

        using var ctx = Context(app);
        // With an empty path, Routes shows Home, which redirects to the splash. WaitForAssertion
        // retries because the redirect and the splash markup arrive after the first render.
        var routes = ctx.Render<Routes>();
        routes.WaitForAssertion(() => Assert.Equal("bravivan/splash", Path(ctx)));
        routes.WaitForAssertion(() => Assert.Contains("href=\"/register/legal\"", routes.Markup));
    }

    [Fact]
    public async Task Android_below_12_is_refused_and_may_go_on_to_the_splash()
    {
        using var app = await TestApp.StartAsync();
        using var ctx = Context(app);

        // OnAndroid sets DEVICE_VERSION only for the using block. Version 12 passes the check, so
        // Home goes straight to the splash.
        using (OnAndroid("12"))
        {
            ctx.Render<Home>();
            Assert.Equal("bravivan/splash", Path(ctx));
        }
        using (OnAndroid("11"))
        {
            ctx.Render<Home>();
            // Below 12, Home goes to the not-supported page, which names the reported version and
            // still offers a way on.
            Assert.Equal("device/notsupported", Path(ctx));
            var page = ctx.Render<NotSupported>();
            Assert.Contains("(Android 11)", page.Markup);
            Assert.Contains(Texts(app)["device.outdated.android.version.desc"].Value, page.Markup);
            // The button on the refusal page continues to the splash; the check runs after the
            // block has restored the setting.
            await Click(page, "a.btx-btn.rectangle");
        }
        Assert.Equal("bravivan/splash", Path(ctx));
    }

    [Fact]
    public async Task Repeated_failures_lock_the_app_until_the_lock_expires()
    {
        using var app = await TestApp.StartAsync();
        using var ctx = Context(app);
        var text = Texts(app);
        var account = ctx.Render<RegisterAccount>();
        await Fill(account, "#Email", await RegisterAsync(app));

        // Each of these eleven attempts uses an email that is already registered, so each one
        // alerts "in use" and stays on the page with the path still empty.
        for (var i = 0; i < 11; i++)
            await Click(account, "#btnProceed");
        Assert.Equal(11, ctx.JSInterop.Invocations["Alert"].Count(a => Equals(a.Arguments[0], text["register.email.already.in.use"].Value)));
        Assert.Equal("", Path(ctx));

        // The twelfth failed attempt sets the lock and goes to the blocked page.
        await Click(account, "#btnProceed");
        Assert.Equal("bravivan/blocked", Path(ctx));
        // Going home while locked still ends on the blocked page, so the lock is also checked at
        // start and not only on the failing page.
        Go(ctx, "/");
        ctx.Render<Home>();
        Assert.Equal("bravivan/blocked", Path(ctx));
        var blocked = ctx.Render<Blocked>();
        // The blocked message is formatted with 60, the lock length in minutes that it shows.
        Assert.Contains(string.Format(text["bravivan.app.blocked.message"].Value, 60), blocked.Markup);
        Assert.Equal("bravivan/blocked", Path(ctx));

        // The lock is kept as the time of blocking in preferences. Moving that time 61 minutes
        // back makes the 60-minute lock expire, and the blocked page then returns home.
        Preferences.Default.Set("Secure-App-LastBlockTime", DateTime.Now.AddMinutes(-61));
        ctx.Render<Blocked>();
        Assert.Equal("", Path(ctx));
    }

    [Fact]
    public async Task Register_goes_from_legal_through_account_and_profile_to_a_created_account_with_a_mailed_code()
    {
        using var app = await TestApp.StartAsync();
        using var ctx = Context(app);
        var email = $"bo{Guid.NewGuid():N}@example.com";
        // The legal page must link on to the account step of registration.
        Assert.Contains("/register/account", ctx.Render<Legal>().FindAll("a[href]").Select(a => a.GetAttribute("href")));

        var account = ctx.Render<RegisterAccount>();
        await Fill(account, "#Email", email);
        await Fill(account, "#Password", Password);
        await Fill(account, "#ConfirmPassword", Password);
        // While TestApp.Offline is in force, the click only alerts the no-internet text and stays
        // on the page. The same click online moves to the profile step.
        using (TestApp.Offline())
            await Click(account, "#btnProceed");
        Assert.Equal(Texts(app)["shared.no.internet"].Value, Alert(ctx).Item1);
        Assert.Equal("", Path(ctx));
        await Click(account, "#btnProceed");
        Assert.Equal("register/profile", Path(ctx));

        var profile = ctx.Render<RegisterProfile>();
        // Each field gets what a user would type or choose; "on" is the value a checked radio
        // input sends.
        foreach (var (field, value) in new[] { ("#firstName", "Bo"), ("#lastName", "Berg"), ("#DateOfBirthDay", "3"), ("#DateOfBirthMonth", "2"), ("#DateOfBirthYear", "1985"), ("#GenderMale", "on") })
            await Fill(profile, field, value);
        await Click(profile, "#btnProceed");
        Assert.Equal("register/summary", Path(ctx));

        var summary = ctx.Render<Summary>();
        Assert.Contains("Bo Berg", summary.Markup);
        Assert.Contains("3-2-1985", summary.Markup);
        // Confirming the summary creates the account at the Mobile API and moves on to email
        // verification.
        await Click(summary, "a.btx-btn");
        Assert.Equal("register/verifyemail", Path(ctx));
        // The password typed during registration must not be left in the preferences file.
        Assert.DoesNotContain(Password, PreferencesFile());
        lock (api.Store.Sync)
        {
            var user = api.Store.FindUser(email);
            // Choosing the male radio stores gender 1, and the account stays unconfirmed until the
            // code is entered.
            Assert.Equal(("Bo", "Berg", 1, new DateTime(1985, 2, 3), false), (user.FirstName, user.LastName, user.Gender, user.DateOfBirth, user.EmailConfirmed));
            Assert.True(api.Store.CheckPassword(user, Password));
            // The API has issued an email code, which is what the verify page later checks
            // against.
            Assert.NotNull(user.EmailCode);
        }
    }

    [Fact]
    public async Task Verify_email_resends_refuses_a_wrong_code_locks_after_three_and_signs_in_with_the_mailed_code()
    {
        using var app = await TestApp.StartAsync();
        using var ctx = Context(app);
        var text = Texts(app);
        var email = await RegisterAsync(app, confirmed: false);
        var user = api.Store.FindUser(email);

        // Signing in unconfirmed leads to the verify page, which carries the email on (through the router, as in the app).
        Go(ctx, "/account/login");
        // Routes is rendered instead of the Login page, so the move from login to verify carries
        // the email through the router as the app does.
        var routes = ctx.Render<Routes>();
        await Fill(routes, "#email", email);
        await Fill(routes, "#password", Password);
        await Click(routes, "a.login");
        // The verify page shows the email in a label, which proves it was passed on.
        routes.WaitForAssertion(() => Assert.Contains(email, routes.FindAll("label").Select(l => l.TextContent)));
        Assert.DoesNotContain(Password, PreferencesFile());

        // The code is cleared first, so a new code appearing proves that the resend button, the
        // second a.btx-btn, sent one.
        lock (api.Store.Sync)
            user.EmailCode = null;
        await Click(routes, "a.btx-btn", 1);
        Assert.NotNull(user.EmailCode);

        // Four wrong codes in a row, each answered with the invalid-code alert.
        for (var i = 0; i < 4; i++)
        {
            await Fill(routes, "input.input-field", "wrong");
            await Click(routes, "a.btx-btn");
            Assert.Equal(text["error.message.invalid.verification.code"].Value, Alert(ctx).Item2);
        }
        // After those failures even the right code is refused with a security error that names 30
        // minutes, and the page stays on verify, so the lock is in force.
        await Fill(routes, "input.input-field", user.EmailCode);
        await Click(routes, "a.btx-btn");
        Assert.Equal(text["shared.security.error"].Value, Alert(ctx).Item1);
        Assert.Contains("30 minutes", (string)Alert(ctx).Item2);
        Assert.Equal("register/verifyemail", Path(ctx));

        // Moving the stored block time 31 minutes back ends the 30-minute lock. The same code then
        // confirms the email, signs in and reaches the welcome page.
        Preferences.Default.Set("Secure-VerifyEmail-LastBlockTime", DateTime.Now.AddMinutes(-31));
        await Click(routes, "a.btx-btn");
        routes.WaitForAssertion(() => Assert.Equal("register/welcome", Path(ctx)));
        Assert.True(user.EmailConfirmed);
        // The local user row must point at the cloud user, and the email kept during registration
        // must be gone from preferences.
        Assert.Equal(user.UserId, Db(app, db => db.User.Single().CloudUserId));
        Assert.False(Preferences.Default.ContainsKey("Register-Email"));
    }

    [Fact]
    public async Task Login_alerts_wrong_credentials_sends_an_unconfirmed_email_to_verify_and_a_user_on_to_sync()
    {
        using var app = await TestApp.StartAsync();
        using var ctx = Context(app);
        var confirmed = await RegisterAsync(app);
        var unconfirmed = await RegisterAsync(app, confirmed: false);
        var page = ctx.Render<Login>();

        // Fills both fields and taps login on the same rendered page, so each attempt starts from
        // the page's current state.
        async Task SignIn(string email, string password)
        {
            await Fill(page, "#email", email);
            await Fill(page, "#password", password);
            await Click(page, "a.login");
        }

        await SignIn(confirmed, "Wrong#2024");
        Assert.Equal(Texts(app)["error.message.incorrect.credentials"].Value, Alert(ctx).Item1);
        Assert.Equal("", Path(ctx));
        // An unconfirmed account is sent to verify, and no user is saved locally.
        await SignIn(unconfirmed, Password);
        Assert.Equal("register/verifyemail", Path(ctx));
        Assert.Empty(Db(app, db => db.User.ToList()));

        await SignIn(confirmed, Password);
        Assert.Equal("account/sync", Path(ctx));
        // A confirmed sign-in stores the user locally with the email encrypted; GetPlainText
        // decrypts it for the comparison.
        Assert.Equal(confirmed, EncryptionHelper.GetPlainText(Db(app, db => db.User.Single().Email)));
    }

    [Fact]
    public async Task Sync_fills_the_local_database_from_the_backend_or_sends_a_signed_out_user_to_login()
    {
        using var app = await TestApp.StartAsync();
        using var ctx = Context(app);
        // With nobody signed in, the Sync page goes to login.
        ctx.Render<Sync>().WaitForAssertion(() => Assert.Equal("account/login", Path(ctx)));

        var email = await RegisterAsync(app);
        // Posts a reading to the kiosk endpoint as a kiosk does, with two measurements and a
        // day-first date string.
        using (var http = new HttpClient())
            (await http.PostAsJsonAsync($"{MobileApiFixture.Url}/kiosk/reading?email={email}", new
            {
                kioskId = Guid.NewGuid().ToString(), deviceTypeId = 3, createdDate = "13-12-2025 09:30:00",
                measurements = new[] { new { bodyMetricTypeId = 1, bodyMetricValue = 72.4 }, new { bodyMetricTypeId = 2, bodyMetricValue = 21.5 } }
            })).EnsureSuccessStatusCode();
        // The service sign-in saves tokens, and the Sync page rendered next does the download.
        Assert.True((await app.Get<IUserService>().LoginUserAsync(email, Password)).IsSuccessful);

        // Sync goes over HTTP, so the wait for the notice page is raised to ten seconds.
        ctx.Render<Sync>().WaitForAssertion(() => Assert.Equal("bravivan/notice", Path(ctx)), TimeSpan.FromSeconds(10));
        var reading = Db(app, db => db.Reading.Include(r => r.Measurements).Single());
        // The day-first string posted above must come back as day, then month, then year.
        Assert.Equal(new DateTime(2025, 12, 13, 9, 30, 0), reading.CreatedDate);
        Assert.Equal([(1, 72.4f), (2, 21.5f)], reading.Measurements.OrderBy(m => m.BodyMetricTypeId).Select(m => ((int)m.BodyMetricTypeId, m.BodyMetricValue)));
        // Sync also stores a unit row and a location row, with ids 1 and 826. LoginState ends with
        // the user's email and the "kg" unit symbol.
        Assert.Equal((1, 826), (Db(app, db => db.UserUnit.Single().MassUnitId), Db(app, db => db.Location.Single().CountryId)));
        Assert.Equal((email, "kg"), (app.Get<LoginState>().User.Email, app.Get<LoginState>().UserUnit.UnitSymbol));
    }

    [Fact]
    public async Task Notice_is_shown_until_accepted_then_skipped()
    {
        using var app = await TestApp.StartAsync();
        using var ctx = Context(app);
        var notice = ctx.Render<Notice>();
        // The notice is shown while it has not been accepted.
        Assert.Contains(Texts(app)["bravivan.notice.title"].Value, notice.Markup);
        Assert.Equal("", Path(ctx));

        // Accepting stores Bravivan-Notice as true and goes to the user home. A later visit to the
        // notice page skips straight there.
        await Click(notice, "a.btx-btn");
        Assert.Equal("user/home", Path(ctx));
        Assert.True(Preferences.Default.Get("Bravivan-Notice", false));

        Go(ctx, "/bravivan/notice");
        ctx.Render<Notice>();
        Assert.Equal("user/home", Path(ctx));
    }

    [Fact]
    public async Task Profile_saves_name_birth_date_and_sex_refuses_an_empty_name_and_logs_out_an_expired_session()
    {
        using var app = await TestApp.StartAsync();
        using var ctx = Context(app);
        var email = await SignInAsync(app);
        var page = ctx.Render<UserProfile>();
        // The form starts filled from the signed-in account.
        Assert.Equal("Ann", page.Find("#firstName").GetAttribute("value"));

        // A name of a single space counts as empty and is refused with a validation alert.
        await Fill(page, "#firstName", " ");
        await Click(page, "a.btx-btn.rectangle");
        Assert.Equal(Texts(app)["shared.validation.error"].Value, Alert(ctx).Item1);
        Assert.Equal("", Path(ctx));

        await Fill(page, "#firstName", "Beth");
        await Fill(page, "#lastName", "Gray");
        // The three selects are day, month and year in that order. Day 31 of month 4 is not a real
        // date, so it is refused.
        foreach (var (value, index) in new[] { "31", "4", "1990" }.Select((v, i) => (v, i)))
            await Fill(page, "select", value, index);
        await Click(page, "a.btx-btn.rectangle");
        Assert.Equal(Texts(app)["error.message.date.of.birth.invalid.date"].Value, Alert(ctx).Item2);
        Assert.Equal("", Path(ctx));
        foreach (var (value, index) in new[] { "7", "8", "1990" }.Select((v, i) => (v, i)))
            await Fill(page, "select", value, index);
        await Fill(page, "#GenderMale", "on");
        await Click(page, "a.btx-btn.rectangle");
        Assert.Equal("user/settings", Path(ctx));

        // The same values must now be at the Mobile API, in the local database and in LoginState.
        var expected = ("Beth", "Gray", 1, new DateTime(1990, 8, 7));
        var stored = api.Store.FindUser(email);
        Assert.Equal(expected, (stored.FirstName, stored.LastName, stored.Gender, stored.DateOfBirth));
        var local = Db(app, db => db.User.Single());
        Assert.Equal(expected, (local.FirstName, local.LastName, (int)local.Gender, local.DateOfBirth));
        Assert.Equal("Beth", app.Get<LoginState>().User.FirstName);

        // Once the tokens are expired at the API, the next save cannot be authorised and the page
        // logs out.
        api.Store.ExpireTokens();
        await Click(page, "a.btx-btn.rectangle");
        Assert.Equal("account/logout", Path(ctx));
    }

    [Fact]
    public async Task Change_password_checks_strength_and_match_then_the_new_password_signs_in()
    {
        using var app = await TestApp.StartAsync();
        using var ctx = Context(app);
        var text = Texts(app);
        var email = await SignInAsync(app);
        var page = ctx.Render<ChangePassword>();

        async Task Update(string password, string confirm)
        {
            await Fill(page, "#Password", password);
            await Fill(page, "#ConfirmPassword", confirm);
            await Click(page, "a.btx-btn.rectangle");
        }

        // A short lower-case password fails the strength check, and a strong pair that differs
        // fails the match check; neither leaves the page.
        await Update("secret", "secret");
        Assert.Equal(text["error.message.password.strength.desc"].Value, Alert(ctx).Item2);
        await Update("New#Secret2025", "New#Secret2024");
        Assert.Equal(text["account.password.not.match"].Value, Alert(ctx).Item2);
        Assert.Equal("", Path(ctx));

        await Update("New#Secret2025", "New#Secret2025");
        Assert.Equal("user/settings", Path(ctx));
        Assert.True(api.Store.CheckPassword(api.Store.FindUser(email), "New#Secret2025"));
        // The local database keeps the new password encrypted, and it reads back through
        // GetPlainText.
        Assert.Equal("New#Secret2025", EncryptionHelper.GetPlainText(Db(app, db => db.User.Single().Password)));
    }

    [Fact]
    public async Task Logout_wipes_the_local_database_and_goes_to_login()
    {
        using var app = await TestApp.StartAsync();
        using var ctx = Context(app);
        await SignInAsync(app);
        // Signing in has stored tokens locally, so their absence after logout is a real change.
        Assert.NotEmpty(Db(app, db => db.Token.ToList()));

        // Logout clears users and tokens from the local database, then lands on login.
        ctx.Render<Logout>().WaitForAssertion(() => Assert.Equal("account/login", Path(ctx)));
        Assert.Empty(Db(app, db => db.User.ToList()));
        Assert.Empty(Db(app, db => db.Token.ToList()));
    }

    [Fact]
    public async Task Privacy_shows_its_text()
    {
        using var app = await TestApp.StartAsync();
        using var ctx = Context(app);
        var privacy = Texts(app)["legal.privacy"];

        Assert.False(privacy.ResourceNotFound);
        // The privacy heading must be the localised legal.privacy text, which must exist.
        Assert.Equal(privacy.Value, ctx.Render<Privacy>().Find("h3").TextContent);
    }

    /// <summary>The phone reports this Android version until disposed.</summary>
    private static IDisposable OnAndroid(string version) => TestApp.Setting("DEVICE_VERSION", version);
}
