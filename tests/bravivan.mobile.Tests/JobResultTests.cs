/*
 * Drives the result, goal, track, profile-photo and kiosk-QR parts of the app against a freshly
 * started TestApp. Readings are posted over HTTP to the Mobile API's kiosk endpoint before sign-in
 * or before a sync. Signing in goes through the real Sync page, which fills the local database and
 * LoginState, so the result pages read what sync stored. Blazor pages are rendered with bUnit and
 * observed through recorded JS calls such as RenderCompare, RefreshAverage and RenderTrack. The
 * camera pages are native MAUI pages, reached through Application.MainPage on the UI thread, with
 * CAMERA_IMAGE pointing at the image the camera should see.
 */
using System.Globalization;
using System.Net.Http.Json;
using System.Runtime.InteropServices;
using bravivan.mobile.api.Tests;
using bravivan.mobile.Components.Pages;
using bravivan.mobile.Components.Pages.Result;
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.mobile.Components.Pages.User;
using bravivan.mobile.data.Database;
using bravivan.shared.metric;
using Bunit;
using Camera.MAUI;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.WebView.Maui;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using SkiaSharp;
using SyncPage = bravivan.mobile.Components.Pages.Account.Sync;

namespace bravivan.mobile.Tests;

/// <summary>
/// Jobs 11–15, 18 and 21: the result pages, goals, tracking, the profile photo and the kiosk QR
/// sign-in, driven as a user does, with readings sent to the Mobile API stand-in as a kiosk sends them.
/// </summary>
[Collection(MobileApiCollection.Name)]
public class JobResultTests(MobileApiFixture api)
{
    private const string Password = "Secret#2024";
    /// <summary>
    /// A single HttpClient is reused by every PostReadingAsync call in every test.
    /// </summary>
    private static readonly HttpClient Kiosk = new();
    /// <summary>Two scan times (UTC, same day in the app's time zone), the later one the latest reading.</summary>
    private static readonly DateTime Earlier = DateTime.UtcNow.Date.AddDays(-40).AddHours(9.5), Later = Earlier.AddDays(30);

    /// <summary>A confirmed account made through the app's register service.</summary>
    private async Task<string> RegisterAsync(TestApp app, DateTime? dateOfBirth = null)
    {
        var email = $"ann{Guid.NewGuid():N}@example.com";
        // The optional dateOfBirth lets a test make an older user, whose readings feed a different
        // age's average.
        Assert.True((await app.Get<IUserClientService>().RegisterUserAsync(email, Password, "Ann", "Lee", dateOfBirth ?? new DateTime(1985, 2, 3), 2)).IsSuccessful);
        // The store is shared with the API's request handling, so it is changed only under its
        // lock.
        lock (api.Store.Sync)
            api.Store.FindUser(email).EmailConfirmed = true;
        return email;
    }

    /// <summary>A full scan as a kiosk posts it (BodyMetricType codes); weight and fat mass vary, fat-free mass stays.</summary>
    private static async Task PostReadingAsync(string email, DateTime created, float weight)
    {
        // Only keys 1 and 3 depend on the weight. With 74 and then 72.4, key 3 goes from 17.2 to
        // 15.6, while key 4 stays at 56.8.
        var values = new Dictionary<byte, float>
        {
            [1] = weight, [2] = 21.5f, [3] = weight - 56.8f, [4] = 56.8f, [5] = 53.9f, [6] = 2, [7] = 2.9f, [8] = 40.1f,
            [10] = 26.6f, [12] = 6, [13] = 6950, [14] = 3, [15] = 31, [18] = 41, [25] = 165, [30] = 1, [40] = 16.5f, [42] = 23.6f,
            [46] = 8.1f, [49] = 28, [56] = 0.9f, [59] = 2.6f, [61] = 0.9f, [64] = 2.7f, [66] = 2.6f, [69] = 9.1f,
            [71] = 2.6f, [74] = 9.2f, [76] = 5.6f, [77] = 5.8f, [78] = 6.1f, [79] = 6, [80] = 5.9f, [81] = 5.7f,
            [82] = 5.5f, [83] = 5.4f
        };
        // The email in the query picks the user. The time is written day first in the invariant
        // culture, so the app's parsing of that form is what gets tested.
        var response = await Kiosk.PostAsJsonAsync($"{MobileApiFixture.Url}/kiosk/reading?email={email}", new
        {
            deviceTypeId = 3,
            createdDate = created.ToString("dd-MM-yyyy HH:mm:ss", CultureInfo.InvariantCulture),
            measurements = values.Select(v => new { bodyMetricTypeId = v.Key, bodyMetricValue = v.Value })
        });
        // A failed post stops the test here instead of showing up later as missing data.
        response.EnsureSuccessStatusCode();
    }

    private static BunitContext Context(TestApp app)
    {
        var ctx = new BunitContext();
        // Loose interop records the chart and alert JS calls that the tests read back.
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        ctx.Services.AddFallbackServiceProvider(app.Services);
        return ctx;
    }

    /// <summary>Signs in and opens the sync screen, which sets LoginState and brings in the readings, as after the login screen.</summary>
    private static async Task SignInAsync(TestApp app, BunitContext ctx, string email)
    {
        // LoginUserAsync saves the tokens. The Sync page then downloads readings and sets
        // LoginState, and its move to the notice page, waited for up to ten seconds, marks the
        // sync as done.
        Assert.True((await app.Get<IUserService>().LoginUserAsync(email, Password)).IsSuccessful);
        var navigation = ctx.Services.GetRequiredService<NavigationManager>();
        ctx.Render<SyncPage>().WaitForAssertion(() => Assert.EndsWith("/bravivan/notice", navigation.Uri), TimeSpan.FromSeconds(10));
    }

    /// <summary>
    /// Matches the dd-MMM-yyyy form the index pages print, so a reading's day can be found in the
    /// markup.
    /// </summary>
    private static string Day(DateTime date) => date.ToString("dd-MMM-yyyy", CultureInfo.InvariantCulture);

    private static string Uri(BunitContext ctx) => ctx.Services.GetRequiredService<NavigationManager>().Uri;

    private static IStringLocalizer Texts(TestApp app) => app.Get<IStringLocalizerFactory>()
        .Create(typeof(MauiProgram).Assembly.GetType("bravivan.mobile.Resources.Resource.Text.TextResource", true)!);

    /// <summary>
    /// Only the first argument of the last alert, which holds its title.
    /// </summary>
    private static string Alert(BunitContext ctx) => (string)ctx.JSInterop.Invocations["Alert"].Last().Arguments[0]!;

    [Fact]
    public async Task Home_shows_a_tile_per_metric_once_a_reading_is_synced_and_pull_to_refresh_brings_a_new_one()
    {
        using var app = await TestApp.StartAsync();
        using var ctx = Context(app);
        var text = Texts(app);
        var email = await RegisterAsync(app);
        await SignInAsync(app, ctx, email);

        // Right after a sign-in with no readings, Home shows only the welcome name and the no-scan
        // message.
        var home = ctx.Render<ResultHome>();
        Assert.Equal("Ann Lee", home.Find(".welcome strong").TextContent);
        Assert.Contains(text["user.no.scan.data.message"].Value, home.Markup);

        // A reading posted after sync reaches the phone only when Home is rendered with Sync set.
        // Offline, that attempt finishes (no .loading left) with no tiles.
        await PostReadingAsync(email, Later, 72.4f);
        using (TestApp.Offline())
        {
            var offline = ctx.Render<ResultHome>(p => p.Add(h => h.Sync, true));
            offline.WaitForAssertion(() => Assert.Empty(offline.FindAll(".loading")));
            Assert.Empty(offline.FindAll(".result-menu-item"));
        }

        // Online, the same refresh brings the reading and one tile per metric, 14 in all. The
        // first tile is weight, and it links to the weight index.
        home = ctx.Render<ResultHome>(p => p.Add(h => h.Sync, true));
        home.WaitForAssertion(() => Assert.Equal(14, home.FindAll(".result-menu-item a").Count), TimeSpan.FromSeconds(10));
        Assert.Equal(text["shared.weight"].Value, home.Find(".result-menu-item a").TextContent);
        await home.Find(".result-menu-item a").ClickAsync(new());
        Assert.EndsWith("/weight/index", Uri(ctx));
    }

    [Fact]
    public async Task Every_index_page_shows_both_readings_and_the_latest_value_with_its_change()
    {
        using var app = await TestApp.StartAsync();
        using var ctx = Context(app);
        var email = await RegisterAsync(app);
        // Both readings are posted before sign-in, so sync brings them both.
        await PostReadingAsync(email, Earlier, 74f);
        await PostReadingAsync(email, Later, 72.4f);
        await SignInAsync(app, ctx, email);

        // Every type with a route ending in /index is found by reflection, and exactly 14 such
        // pages are expected.
        var pages = typeof(MauiProgram).Assembly.GetTypes().Where(t => t.GetCustomAttributes(typeof(RouteAttribute), false)
            .Cast<RouteAttribute>().Any(r => r.Template.EndsWith("/index"))).ToList();
        Assert.Equal(14, pages.Count);
        foreach (var type in pages)
        {
            // The type is only known at run time, so each page is rendered through a render tree,
            // and each must show both reading days.
            var page = ctx.Render(builder => { builder.OpenComponent(0, type); builder.CloseComponent(); });
            page.WaitForAssertion(() => Assert.True(page.Markup.Contains(Day(Earlier)) && page.Markup.Contains(Day(Later)), type.FullName));
        }

        // Oldest first; the oldest reading has nothing to change from.
        var weight = ctx.Render<Components.Pages.Result.Weight.Index>();
        // Readings are listed oldest first: 74.00, then 72.40. The change is 72.40 − 74.00 =
        // −1.60, and the first reading shows N/A.
        Assert.Equal(["74.00", "72.40"], weight.FindAll(".kg-metric").Select(e => e.TextContent));
        Assert.Equal(["N/A", "-1.60"], weight.FindAll(".change-metric").Select(e => e.TextContent));
        var fat = ctx.Render<Components.Pages.Result.Fat.Index>();
        // The fourth and fifth headings hold the latest key-3 value, 72.4 − 56.8 = 15.60kg, and
        // its change from 17.20, which is −1.60kg.
        Assert.Equal(["15.60kg", "-1.60kg"], fat.FindAll(".body-title .total-count h3").Skip(3).Take(2).Select(e => e.TextContent));
        var physique = ctx.Render<Components.Pages.Result.PhysiqueScore.Index>();
        Assert.Equal(["6", "9"], physique.FindAll(".goal-counter span").Select(e => e.TextContent));
        Assert.Contains("21.6%", physique.FindAll(".individual-result p").Select(e => e.TextContent));
        var score = ctx.Render<Components.Pages.Result.BravivanScore.Index>();
        // The score gauges read 753 and then 789, and the second change shows 789 − 753 = +36.
        Assert.Equal(["753", "789"], score.FindAll(".GaugeMeter").Select(e => e.GetAttribute("data-text")));
        Assert.Equal("+36", score.FindAll(".change")[1].TextContent);
    }

    [Fact]
    public async Task Compare_shows_the_average_for_the_chosen_age_from_the_stand_in_then_its_cache_or_alerts_when_there_is_none()
    {
        using var app = await TestApp.StartAsync();
        using var ctx = Context(app);
        var text = Texts(app);
        var email = await RegisterAsync(app);
        var elder = await RegisterAsync(app, new DateTime(1933, 6, 1));
        await PostReadingAsync(email, Later, 72.4f);
        await PostReadingAsync(elder, Later, 60f);
        await SignInAsync(app, ctx, email);

        // The compare page's first draw passes the user's own latest weight, 72.4, as the sixth
        // RenderCompare argument.
        var page = ctx.Render<Components.Pages.Result.Weight.Compare>();
        page.WaitForAssertion(() => ctx.JSInterop.VerifyInvoke("RenderCompare"));
        Assert.Equal(72.4f, (float)ctx.JSInterop.VerifyInvoke("RenderCompare").Arguments[5]!);
        // Choosing age 93 asks for that age's average, and RefreshAverage receives the older
        // user's 60.
        await page.Find("#CurrentAge").ChangeAsync(new ChangeEventArgs { Value = "93" });
        Assert.Equal(60f, ((BaseMeasurementWheelModel)ctx.JSInterop.VerifyInvoke("RefreshAverage").Arguments[0]!).ValueInUnit);

        // A later reading at the stand-in changes its average, but the app answers from its cache.
        await PostReadingAsync(elder, Later.AddDays(1), 80f);
        // After a new reading of 80 for the older user, the same age still yields 60, so the
        // answer came from the app's cache. Every RefreshAverage call so far carried 60.
        await page.Find("#CurrentAge").ChangeAsync(new ChangeEventArgs { Value = "93" });
        Assert.All(ctx.JSInterop.Invocations["RefreshAverage"], i => Assert.Equal(60f, ((BaseMeasurementWheelModel)i.Arguments[0]!).ValueInUnit));

        // An age with no data alerts no-average, and a user with no birth date alerts age-not-set.
        // Neither calls RefreshAverage, which stays at the two calls made for age 93.
        await page.Find("#CurrentAge").ChangeAsync(new ChangeEventArgs { Value = "63" });
        Assert.Equal(text["result.no.average.data"].Value, Alert(ctx));
        app.Get<LoginState>().User!.DateOfBirth = default;
        await page.Find("#CurrentAge").ChangeAsync(new ChangeEventArgs { Value = "93" });
        Assert.Equal(text["result.age.not.set"].Value, Alert(ctx));
        Assert.Equal(2, ctx.JSInterop.Invocations["RefreshAverage"].Count);

        // The session has ended at the stand-in: an age not in the cache logs out, and the page does not fail.
        app.Get<LoginState>().User!.DateOfBirth = new DateTime(1985, 2, 3);
        // With the tokens expired, age 50 is not cached and must be fetched. The fetch fails to
        // authorise and navigates to logout, and rendering again afterwards must not throw.
        api.Store.ExpireTokens();
        await page.Find("#CurrentAge").ChangeAsync(new ChangeEventArgs { Value = "50" });
        Assert.EndsWith("/account/logout", Uri(ctx));
        page.Render();
    }

    [Fact]
    public async Task A_goal_set_on_the_goal_page_is_stored_locally_and_at_the_stand_in_and_once_reached_is_no_longer_open()
    {
        using var app = await TestApp.StartAsync();
        using var ctx = Context(app);
        var email = await RegisterAsync(app);
        await PostReadingAsync(email, Earlier, 74f);
        await PostReadingAsync(email, Later, 72.4f);
        await SignInAsync(app, ctx, email);
        // The API's user object is kept so its Goals can be checked directly.
        var cloud = api.Store.FindUser(email);

        // No goal yet: the target starts at the latest value. Set offline, the goal is kept on the phone only.
        using (TestApp.Offline())
            await SetGoalAsync(ctx, "72.4", "71");
        // Offline, the goal is saved locally with the latest value 72.4 as its start, and nothing
        // reaches the API.
        var local = Assert.Single(app.Get<MobileDbContext>().Goal.ToList());
        Assert.Equal((1, 72.4f, 71f), (local.BodyMetricTypeId, local.StartValue, local.TargetValue));
        Assert.Empty(cloud.Goals);
        Assert.EndsWith("/weight/goal", Uri(ctx));

        // The open goal is shown; changed online it is stored at the stand-in too.
        await SetGoalAsync(ctx, "71", "70");
        // Changing the open goal online updates the one local row instead of adding another. The
        // API stores the original start, the new target and no completion.
        Assert.Equal(70f, Assert.Single(app.Get<MobileDbContext>().Goal.ToList()).TargetValue);
        var stored = Assert.Single(cloud.Goals);
        Assert.Equal((1, 72.4f, 70f, null), (stored.BodyMetricTypeId, stored.StartValue, stored.TargetValue, stored.CompletedDate));

        // The session has ended at the stand-in: Set logs out instead of reloading the goal page.
        api.Store.ExpireTokens();
        // The Set attempt logs out, and the target at the API stays at 70.
        await SetGoalAsync(ctx, "70", "69");
        Assert.EndsWith("/account/logout", Uri(ctx));
        Assert.Equal(70f, stored.TargetValue);

        // A reading reaches it; signed in again, the reached goal is not the open one and the target starts at the latest value.
        await PostReadingAsync(email, DateTime.UtcNow.AddMinutes(1), 69.5f);
        // A reading of 69.5, below the 70 target, marks the goal completed at the API. Its time is
        // a minute ahead, so it is the newest reading.
        Assert.NotNull(stored.CompletedDate);
        // Recreating the database leaves no user on the phone, which is why CreateGoalAsync then
        // fails.
        await app.Get<IDatabaseService>().RecreateDatabaseAsync();
        // With no user on the phone a goal cannot be kept, and the goal service says so.
        Assert.False((await app.Get<IGoalService>().CreateGoalAsync(1, 72.4f, 69f)).IsSuccessful);
        // The sync after signing in again brings back the goal already completed, so the goal page
        // starts the target at the latest value, 69.5.
        await SignInAsync(app, ctx, email);
        Assert.NotNull(Assert.Single(app.Get<MobileDbContext>().Goal.ToList()).CompletedDate);
        var page = ctx.Render<Components.Pages.Result.Weight.Goal>();
        page.WaitForAssertion(() => Assert.Equal("69.5", page.Find("#TargetValue").GetAttribute("value")));
    }

    /// <summary>On the weight goal page showing the shown target, moves the slider to target and taps Set.</summary>
    private static async Task SetGoalAsync(BunitContext ctx, string shown, string target)
    {
        // Waiting for the shown value proves which start the page chose before the slider moves.
        // The click goes to the Set button inside #frmSet.
        var page = ctx.Render<Components.Pages.Result.Weight.Goal>();
        page.WaitForAssertion(() => Assert.Equal(shown, page.Find("#TargetValue").GetAttribute("value")));
        await page.Find("#TargetValue").ChangeAsync(new ChangeEventArgs { Value = target });
        await page.Find("#frmSet .gradient-rounded").ClickAsync(new());
    }

    [Fact]
    public async Task Track_shows_the_latest_year_between_the_reading_years_and_moves_to_the_year_before()
    {
        using var app = await TestApp.StartAsync();
        using var ctx = Context(app);
        var email = await RegisterAsync(app);
        await SignInAsync(app, ctx, email);
        var page = ctx.Render<Components.Pages.Result.Weight.Track>();
        // With no readings, the track page draws no chart and makes no RenderTrack call.
        Assert.Empty(page.FindAll("#trackChart"));
        Assert.Empty(ctx.JSInterop.Invocations["RenderTrack"]);

        var year = DateTime.UtcNow.Year;
        // Two readings fall in the previous year and one in the current year. They are synced
        // straight through ISyncService, without rendering Sync again.
        await PostReadingAsync(email, new DateTime(year - 1, 6, 1, 9, 30, 0), 76f);
        await PostReadingAsync(email, new DateTime(year - 1, 9, 1, 9, 30, 0), 75f);
        await PostReadingAsync(email, new DateTime(year, 1, 2, 9, 30, 0), 72.4f);
        await app.Get<ISyncService>().SyncDatabaseForLoginAsync(app.Get<LoginState>().User!.UserId);

        page = ctx.Render<Components.Pages.Result.Weight.Track>();
        page.WaitForAssertion(() => Assert.NotEmpty(page.FindAll("#trackChart")));
        // For the current year, the first five arguments are year, year, year − 1, 72.4, 72.4; the
        // values come from the year's single reading.
        Assert.Equal([year, year, year - 1, 72.4f, 72.4f], ctx.JSInterop.Invocations["RenderTrack"].Last().Arguments.Take(5));
        // The page hands JS a DotNetObjectReference through SetDotNetHelper. Calling MoveYear on
        // it inside the renderer's dispatcher navigates to that year's track route.
        var track = (DotNetObjectReference<_Track>)ctx.JSInterop.Invocations["SetDotNetHelper"].Last().Arguments[0]!;
        await page.InvokeAsync(() => track.Value.MoveYear(year - 1));
        Assert.EndsWith($"/Weight/track/{year - 1}", Uri(ctx));

        // Rendered with Year set, the page draws the earlier year: year − 1, year, year − 1, 76,
        // 75, with two points in the sixth argument.
        page = ctx.Render<Components.Pages.Result.Weight.Track>(p => p.Add(t => t.Year, $"{year - 1}"));
        page.WaitForAssertion(() => Assert.Equal(2, ctx.JSInterop.Invocations["RenderTrack"].Count));
        var shown = ctx.JSInterop.Invocations["RenderTrack"].Last().Arguments;
        Assert.Equal([year - 1, year, year - 1, 76f, 75f], shown.Take(5));
        Assert.Equal(2, ((IList<TrackModel>)shown[5]!).Count);
    }

    [Fact]
    public async Task A_photo_snapped_from_the_profile_is_resized_stored_uploaded_and_shown_back_on_the_profile()
    {
        using var app = await TestApp.StartAsync();
        using var ctx = Context(app);
        var snap = Texts(app)["profile.picture.snap"].Value;
        var email = await RegisterAsync(app);
        await SignInAsync(app, ctx, email);
        // The camera pages load, and start their camera, only once a window exists.
        await OpenWindowAsync(app);
        var profile = ctx.Render<Profile>();
        // With no photo stored, the profile shows the default image.
        Assert.Equal("images/settings/user-photo-default.png", profile.Find(".user-photo img").GetAttribute("src"));

        // The camera sees nothing: Snap keeps no photo and goes back to the profile.
        await MainThread.InvokeOnMainThreadAsync(() => profile.Find(".user-photo img").ClickAsync(new()));
        await TapAsync(await PageAsync<TakeAPhoto>(), snap);
        Assert.Equal("/user/profile", StartPath(await PageAsync<MainPage>()));
        Assert.Null(await app.Get<IUserProfilePhotoService>().GetAsync(false));

        // A red 400 by 200 image is saved and named in CAMERA_IMAGE. The finally block clears the
        // variable so later steps see no image.
        using (var wide = new SKBitmap(400, 200))
        {
            wide.Erase(SKColors.Red);
            Environment.SetEnvironmentVariable("CAMERA_IMAGE", Save(wide, "camera.png"));
        }
        try
        {
            await MainThread.InvokeOnMainThreadAsync(() => profile.Find(".user-photo img").ClickAsync(new()));
            // Waiting for CameraSees makes sure the camera holds the image before Snap is tapped.
            await TapAsync(await PageAsync<TakeAPhoto>(CameraSees), snap);
            Assert.Equal("/user/profile", StartPath(await PageAsync<MainPage>()));
        }
        finally
        {
            Environment.SetEnvironmentVariable("CAMERA_IMAGE", null);
        }

        var photos = app.Get<IUserProfilePhotoService>();
        var photo = await photos.GetAsync(false);
        // The wide image is stored as 250 by 250 with a 40 by 40 thumbnail.
        using (SKBitmap stored = SKBitmap.Decode(photo), thumbnail = SKBitmap.Decode(await photos.GetAsync(true)))
            Assert.Equal((250, 250, 40, 40), (stored.Width, stored.Height, thumbnail.Width, thumbnail.Height));
        // The API holds the same full-size bytes, and the profile shows them back as a base64 PNG
        // data URI.
        lock (api.Store.Sync)
            Assert.Equal(photo, api.Store.FindUser(email).ProfilePhoto.Photo);
        Assert.EndsWith("/user/profile", Uri(ctx));
        Assert.Equal("data:image/png;base64," + Convert.ToBase64String(photo), ctx.Render<Profile>().Find(".user-photo img").GetAttribute("src"));
    }

    [Fact]
    public async Task Scanning_a_kiosk_QR_code_signs_the_kiosk_in_as_the_user_and_goes_home_and_another_code_is_ignored()
    {
        using var app = await TestApp.StartAsync();
        using var ctx = Context(app);
        var email = await RegisterAsync(app);
        await SignInAsync(app, ctx, email);
        await OpenWindowAsync(app);
        var footer = ctx.Render<MenuFooter>();
        // Two codes in the same form; the second only ever appears inside a link the app must
        // ignore.
        string code = $"K{Guid.NewGuid():N},1", other = $"K{Guid.NewGuid():N},2";
        try
        {
            // Not a kiosk's code: the scanner stays open and no kiosk is signed in.
            Environment.SetEnvironmentVariable("CAMERA_IMAGE", QrImage($"https://kiosk.example/other-app/{other}"));
            await MainThread.InvokeOnMainThreadAsync(() => footer.Find("a.qr").ClickAsync(new()));
            var scanner = await PageAsync<QrCodeScanner>(CameraSees);
            await Task.Delay(1000);
            Assert.Same(scanner, await MainThread.InvokeOnMainThreadAsync(() => Application.Current!.MainPage));
            await TapAsync(scanner, Texts(app)["shared.close"].Value);
            await PageAsync<MainPage>();

            // A URL under bravivan-mobile-app carries the code, so the scanner closes by itself
            // and the app lands on /user/home.
            Environment.SetEnvironmentVariable("CAMERA_IMAGE", QrImage($"https://kiosk.example/bravivan-mobile-app/{code}"));
            await MainThread.InvokeOnMainThreadAsync(() => footer.Find("a.qr").ClickAsync(new()));
            await PageAsync<QrCodeScanner>();
            Assert.Equal("/user/home", StartPath(await PageAsync<MainPage>()));
        }
        finally
        {
            Environment.SetEnvironmentVariable("CAMERA_IMAGE", null);
        }
        // The API has signed the kiosk in under the first code as this user and has no entry for
        // the other code.
        lock (api.Store.Sync)
            Assert.Equal((api.Store.FindUser(email).UserId, false), (api.Store.HubLogins[code], api.Store.HubLogins.ContainsKey(other)));
    }

    /// <summary>Opens the app's window, as Android's activity does, so a page set as MainPage is loaded (camera pages start their camera).</summary>
    private static Task OpenWindowAsync(TestApp app) => MainThread.InvokeOnMainThreadAsync(() =>
    {
        var application = app.Get<IApplication>();
        // A window is created only when none exists, so a second call does nothing.
        if (((Application)application).Windows.Count == 0)
            application.CreateWindow(null);
    });

    /// <summary>Waits until the app's MainPage is a T (and ready, if given).</summary>
    private static async Task<T> PageAsync<T>(Func<T, bool>? ready = null) where T : Page
    {
        // Polls every 50 ms for up to 200 tries, about ten seconds, reading MainPage on the UI
        // thread each time. The ready check lets a caller wait for more than the page type.
        for (var tries = 0; tries < 200; tries++, await Task.Delay(50))
            if (await MainThread.InvokeOnMainThreadAsync(() => Application.Current!.MainPage as T is { } page && (ready?.Invoke(page) ?? true) ? page : null) is { } shown)
                return shown;
        throw new TimeoutException($"MainPage did not become {typeof(T).Name}");
    }

    /// <summary>The camera page's camera has started and holds the image it sees.</summary>
    private static bool CameraSees(Page page) => page.FindByName<CameraView>("cameraView").GetSnapShot(Camera.MAUI.ImageFormat.PNG) != null;

    /// <summary>Taps the page's button with that text, as the platform does.</summary>
    private static Task TapAsync(Page page, string text) => MainThread.InvokeOnMainThreadAsync(() =>
        ((IButton)page.GetVisualTreeDescendants().OfType<Button>().Single(b => b.Text == text)).Clicked());

    /// <summary>
    /// The BlazorWebView's StartPath shows which route a MainPage opens on.
    /// </summary>
    private static string StartPath(Page page) => page.FindByName<BlazorWebView>("blazorWebView").StartPath;

    private static string Save(SKBitmap bitmap, string name)
    {
        // Saved as a full-quality PNG in the cache directory, and the path is returned for
        // CAMERA_IMAGE.
        var path = Path.Combine(Microsoft.Maui.Storage.FileSystem.CacheDirectory, name);
        using var png = bitmap.Encode(SKEncodedImageFormat.Png, 100);
        File.WriteAllBytes(path, png.ToArray());
        return path;
    }

    /// <summary>A PNG of a QR code holding text, made with ZXing.Net.</summary>
    private static string QrImage(string text)
    {
        // ZXing writes a 300 by 300 pixel buffer. The bitmap is declared Bgra8888, so the buffer's
        // bytes are taken as BGRA and copied in unchanged.
        var qr = new global::ZXing.BarcodeWriterPixelData
        {
            Format = global::ZXing.BarcodeFormat.QR_CODE,
            Options = new global::ZXing.Common.EncodingOptions { Width = 300, Height = 300 }
        }.Write(text);
        using var bitmap = new SKBitmap(new SKImageInfo(qr.Width, qr.Height, SKColorType.Bgra8888));
        // Marshal.Copy fills the bitmap's native pixel memory, so the buffer length must match
        // width × height × 4 bytes.
        Marshal.Copy(qr.Pixels, 0, bitmap.GetPixels(), qr.Pixels.Length);
        return Save(bitmap, "qr.png");
    }
}
