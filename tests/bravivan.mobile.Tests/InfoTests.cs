/*
 * Renders the Info page for each entry in SystemConstants.InfoPageRecords with the started app's
 * services and its real text resources, and checks that text keys resolve both for fixed keys and
 * for keys assembled at run time. Each test starts its own TestApp, and where pages are rendered
 * it uses a bUnit context that falls back to the app's service provider, so the page gets the
 * app's localizer and navigation.
 */
using bravivan.mobile.Components.Pages.Bravivan;
using Bunit;
using Microsoft.Extensions.Localization;

namespace bravivan.mobile.Tests;

/// <summary>
/// Job 16, the info page of a metric, through the Info page, SystemConstants.InfoPageRecords and the
/// real resources.
/// </summary>
public class InfoTests
{
    [Fact]
    public async Task Every_linked_info_page_shows_its_title_and_text_and_goes_back_where_it_was_opened()
    {
        using var app = await TestApp.StartAsync();
        using var ctx = new BunitContext();
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        ctx.Services.AddFallbackServiceProvider(app.Services);

        foreach (var record in SystemConstants.InfoPageRecords)
        {
            var page = ctx.Render<Info>(p => p.Add(i => i.Key, record.Key));

            // IStringLocalizer gives back the key itself when no text is found, so a title equal
            // to its TitleKey would mean the resource is missing.
            Assert.NotEqual(record.TitleKey, page.Instance.Title);
            Assert.Contains(page.Instance.Title, page.Markup);
            Assert.Contains("<p>", page.Markup);
            // BackPath must be the URL the record links from, so the back link returns to the page
            // that opened the info page.
            Assert.Equal(record.Url, page.Instance.BackPath);
        }
        var info = ctx.Render<Info>(p => p.Add(i => i.Key, "FatIndex"));
        Assert.Contains("Fat", info.Instance.Title);

        // A link to another info page keeps the page mounted and sets only its key.
        info.Render(p => p.Add(i => i.Key, "BMIIndex"));
        Assert.Contains("BMI", info.Instance.Title);
        Assert.Equal("/bmi/index", info.Instance.BackPath);
    }

    [Fact]
    public async Task Texts_are_found_for_designer_keys_and_for_keys_built_at_run_time()
    {
        using var app = await TestApp.StartAsync();
        // TextResource is not public, so it is looked up by name. GetType returns null for a wrong
        // name, which would only surface when Create is called.
        var textResource = typeof(MauiProgram).Assembly.GetType("bravivan.mobile.Resources.Resource.Text.TextResource")!;
        var localizer = app.Get<IStringLocalizerFactory>().Create(textResource);

        foreach (var key in new[] { "account.dont.have.account", "shared.in.kilogram", "shared.in.pounds", "result.physique.score.standards.optimal", "error.message.confirm.email.address" })
            Assert.False(localizer[key].ResourceNotFound, key);
        Assert.Equal("Don't have an Account", localizer["account.dont.have.account"].Value);
    }
}
