/*
 * Renders the splash, forgotten-password, welcome and settings pages with bUnit, each test on a
 * freshly started app whose services back the render context, while the app's API calls go to the
 * in-process Mobile API server shared by the collection fixture. Accounts are created through the
 * app's own register service and then marked confirmed directly in that server's store. Assertions
 * compare link targets, navigation URIs and the arguments of JS Alert calls against texts looked
 * up from the app's resource localizer.
 */
using bravivan.mobile.api.Tests;
using bravivan.mobile.Components.Pages.Account;
using bravivan.mobile.Components.Pages.Bravivan;
using bravivan.mobile.Components.Pages.Register;
using bravivan.mobile.Components.Pages.User;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;

namespace bravivan.mobile.Tests;

/// <summary>
/// Jobs 4, 6, 8 and 20: the splash, welcome, forgotten-password and settings screens, rendered with
/// the app's own services against the Mobile API stand-in.
/// </summary>
[Collection(MobileApiCollection.Name)]
public class ScreenTests(MobileApiFixture api)
{
    private const string Password = "Secret#2024";

    /// <summary>A confirmed account made through the app's register service.</summary>
    private async Task<string> RegisterAsync(TestApp app)
    {
        // The N format gives 32 hex digits with no hyphens, so each call gets an address no
        // earlier test has used; this matters because the server's store lives as long as the
        // fixture.
        var email = $"ann{Guid.NewGuid():N}@example.com";
        Assert.True((await app.Get<IUserClientService>().RegisterUserAsync(email, Password, "Ann", "Lee", new DateTime(1985, 2, 3), 2)).IsSuccessful);
        // The server runs in this same process and shares the store, so the flag is set under its
        // Sync lock rather than through the mailed-code flow.
        lock (api.Store.Sync)
            api.Store.FindUser(email).EmailConfirmed = true;
        return email;
    }

    /// <summary>The pages' IStringLocalizer&lt;TextResource&gt; (TextResource is internal to the app).</summary>
    private static IStringLocalizer Texts(TestApp app) => (IStringLocalizer)app.Services.GetRequiredService(
        typeof(IStringLocalizer<>).MakeGenericType(typeof(MauiProgram).Assembly.GetType("bravivan.mobile.Resources.Resource.Text.TextResource", true)!));

    private static BunitContext Context(TestApp app)
    {
        // Loose mode lets JS calls with no planned result return defaults instead of throwing, so
        // pages can call Alert and tests check the recorded invocations afterwards; services bUnit
        // does not register fall back to the app's provider.
        var ctx = new BunitContext();
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        ctx.Services.AddFallbackServiceProvider(app.Services);
        return ctx;
    }

    [Fact]
    public async Task Splash_offers_sign_in_and_register_and_sends_a_signed_in_user_to_sync()
    {
        using var app = await TestApp.StartAsync();
        using var ctx = Context(app);
        var navigation = ctx.Services.GetRequiredService<NavigationManager>();

        var splash = ctx.Render<Splash>();
        splash.WaitForAssertion(() => Assert.Equal(["/account/login", "/register/legal"], splash.FindAll("a[href]").Select(a => a.GetAttribute("href"))));
        Assert.Contains(Texts(app)["account.dont.have.account"].Value, splash.Markup);
        // With nobody signed in, Splash must not navigate, so the URI is still the base URI bUnit
        // starts with.
        Assert.Equal(navigation.BaseUri, navigation.Uri);

        Assert.True((await app.Get<IUserService>().LoginUserAsync(await RegisterAsync(app), Password)).IsSuccessful);
        // After a login through the app's user service, a fresh Splash render redirects to
        // account/sync; WaitForAssertion retries because the redirect may come after the first
        // render.
        ctx.Render<Splash>().WaitForAssertion(() => Assert.Equal(navigation.BaseUri + "account/sync", navigation.Uri));
    }

    [Fact]
    public async Task Forgot_password_mails_a_reset_and_goes_back_to_login_or_alerts_the_validation_error()
    {
        using var app = await TestApp.StartAsync();
        using var ctx = Context(app);
        var text = Texts(app);
        var navigation = ctx.Services.GetRequiredService<NavigationManager>();
        var email = await RegisterAsync(app);
        var page = ctx.Render<ForgotPassword>();

        // Clicking reset with the email input still empty raises an Alert with the error title,
        // the mandatory-email message, the OK text and "error", and leaves the page where it was.
        await page.Find("a.reset").ClickAsync(new());
        Assert.Equal([text["shared.error"].Value, text["error.message.email.mandatory"].Value, text["shared.ok"].Value, "error"], ctx.JSInterop.VerifyInvoke("Alert").Arguments);
        Assert.Equal(navigation.BaseUri, navigation.Uri);

        // The server prints the reset code to this shared process's console, so Console.Out is
        // swapped for a StringWriter to read it; the finally restores the original writer even if
        // a click throws, or later tests would keep writing into this buffer.
        var console = Console.Out;
        var mail = new StringWriter();
        Console.SetOut(mail);
        try
        {
            await page.Find("input").ChangeAsync(new ChangeEventArgs { Value = email });
            await page.Find("a.reset").ClickAsync(new());
        }
        finally
        {
            Console.SetOut(console);
        }

        Assert.Contains($"Password reset code for {email}", mail.ToString());
        // VerifyInvoke with 2 requires exactly two Alert calls so far; index 1 is the success
        // alert from the second click, after which the page has moved to account/login.
        Assert.Equal([text["account.password.reset.request.sent"].Value, text["account.password.reset.sent.message"].Value, text["shared.ok"].Value, "success"], ctx.JSInterop.VerifyInvoke("Alert", 2)[1].Arguments);
        Assert.Equal(navigation.BaseUri + "account/login", navigation.Uri);
    }

    [Fact]
    public async Task Welcome_goes_on_to_sync_and_settings_to_profile_password_privacy_and_logout()
    {
        using var app = await TestApp.StartAsync();
        using var ctx = Context(app);

        // Only the hrefs are compared, in page order: Welcome has a single link and Settings
        // exactly these five.
        Assert.Equal(["/account/sync"], ctx.Render<Welcome>().FindAll("a[href]").Select(a => a.GetAttribute("href")));
        Assert.Equal(["/user/home", "/user/profile", "/user/changepassword", "/legal/privacy", "/account/logout"],
            ctx.Render<Settings>().FindAll("a[href]").Select(a => a.GetAttribute("href")));
    }
}
