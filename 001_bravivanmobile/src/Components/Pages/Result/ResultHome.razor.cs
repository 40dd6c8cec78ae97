/*
 * Renders the signed-in user's home page: a greeting, a pull-to-refresh hint, and then either a
 * no-data message or rows of tiles linking to result pages, with a footer at the end. On
 * initialization it checks whether any reading exists. When routed with Sync set to true, it also
 * syncs the database for the current user, checks for readings again, and logs out if the sync
 * reports the user as unauthenticated. The scroll position is kept in device preferences. After
 * each render it is handed to a JavaScript function, and before a tile navigates it is read back
 * from a hidden input and stored. Each tile click checks for a reading again before it navigates.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using bravivan.mobile.data;
using bravivan.mobile.Resources.Resource.Text;

namespace bravivan.mobile.Components.Pages.Result;

/// <summary>
/// Only the second route binds Sync, so the other two leave it false and never run the sync step.
/// </summary>
[Route("/result/home")]
[Route("/result/home/{Sync:bool}")]
[Route("/user/home")]
public class ResultHome : ComponentBase
{
    [Inject] private IReadingService? readingService { get; set; }
    [Inject] private ISyncService? syncService { get; set; }
    [Inject] private IUserService userService { get; set; } = default!;
    [Inject] private LoginState? loginState { get; set; }
    [Inject] private NavigationManager? navigationManager { get; set; }
    [Inject] private IJSRuntime JS { get; set; } = default!;
    [Inject] private IStringLocalizer<TextResource> Localizer { get; set; } = default!;

    [Parameter] public bool Sync { get; set; }
    /// <summary>
    /// Drives the loading overlay while the sync runs; OnInitializedAsync sets it and clears it on
    /// both the success and the exception path.
    /// </summary>
    public bool ShowSyncLoading = false;
    /// <summary>
    /// Starts false, so a render that happens before the first reading check completes shows the
    /// no-data message.
    /// </summary>
    private bool isReadingAvailable;

    private const string FindBravivanMachinePath = "/bravivan/find";
    private const string WeightPath = "/weight/index";
    private const string WaterPath = "/water/index";
    private const string MusclePath = "/muscle/index";
    private const string FatPath = "/fat/index";
    private const string BonePath = "/bone/index";
    private const string PhaseAnglePath = "/phaseangle/index";
    private const string FatFreePath = "/fatfree/index";
    private const string VisceralFatPath = "/visceralfat/index";
    private const string MetabolicAgePath = "/metabolicage/index";
    private const string BmrPath = "/bmr/index";
    private const string LegMuscleScorePath = "/legmusclescore/index";
    private const string BmiPath = "/bmi/index";
    private const string PhysiqueScorePath = "/physiquescore/index";
    private const string BravivanScorePath = "/bravivanscore/index";

    /// <summary>
    /// Added to every element, including those inside raw markup strings, so that styles scoped by
    /// this attribute apply to them.
    /// </summary>
    private const string ScopeAttribute = "b-dz3kxhw7qo";
    private const string MenuRowClass = "result-menu row flex align-center horizontal-center";

    /// <summary>
    /// Sequence numbers are fixed per call site rather than computed, so renders can be diffed
    /// frame by frame; the two branches of each conditional use distinct numbers.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", "page-section");
        builder.AddAttribute(2, ScopeAttribute);
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "user-home");
        builder.AddAttribute(5, ScopeAttribute);
        if (ShowSyncLoading)
        {
            builder.AddMarkupContent(6, $"<div class=\"loading\" {ScopeAttribute}><img src=\"/images/site/loading100.svg\" {ScopeAttribute}></div>");
        }

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "pull-to-refresh");
        builder.AddAttribute(9, ScopeAttribute);
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, ScopeAttribute);
        builder.AddContent(12, Localizer["user.pull.here.to.refresh"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(13, $"<div {ScopeAttribute}><img src=\"images/user/down-arrow-icon.png\" {ScopeAttribute}></div>");
        builder.CloseElement();

        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "welcome");
        builder.AddAttribute(16, ScopeAttribute);
        builder.AddContent(17, Localizer["user.hello"].Value);
        builder.AddContent(18, ", ");
        builder.OpenElement(19, "strong");
        builder.AddAttribute(20, ScopeAttribute);
        // Assumes loginState and its User are set; if either is null, rendering throws here.
        builder.AddContent(21, loginState!.User.FirstName);
        builder.AddContent(22, " ");
        builder.AddContent(23, loginState!.User.LastName);
        builder.CloseElement();
        builder.CloseElement();

        if (!isReadingAvailable)
        {
            builder.AddMarkupContent(24, $"<br {ScopeAttribute}><br {ScopeAttribute}><br {ScopeAttribute}><br {ScopeAttribute}>");
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "welcome");
            builder.AddAttribute(27, ScopeAttribute);
            builder.AddContent(28, Localizer["user.no.scan.data.message"].Value);
            builder.CloseElement();
        }
        else
        {
            // Each row gets its own sequence number, from 29 to 37, which RenderMenuRow opens as a
            // region. For example, the water and muscle row is region 30 holding two tiles, each
            // numbered from zero inside it.
            RenderMenuRow(builder, 29, ("btx-btn tile wheel", WeightPath, "shared.weight"));
            RenderMenuRow(builder, 30, ("btx-btn tile water", WaterPath, "shared.water"),
                ("btx-btn tile muscle", MusclePath, "shared.musle"));
            RenderMenuRow(builder, 31, ("btx-btn tile fat", FatPath, "shared.fat"),
                ("btx-btn tile bone", BonePath, "shared.bone"));
            RenderMenuRow(builder, 32, ("btx-btn tile cell", PhaseAnglePath, "shared.cellular.integrity"));
            RenderMenuRow(builder, 33, ("btx-btn tile wheel2", FatFreePath, "shared.fat.free"),
                ("btx-btn tile wheel2", VisceralFatPath, "shared.visceral.fat"));
            RenderMenuRow(builder, 34, ("btx-btn tile wheel2", MetabolicAgePath, "shared.metabolic.age"),
                ("btx-btn tile wheel2", BmrPath, "shared.bmr"));
            RenderMenuRow(builder, 35, ("btx-btn tile wheel2", LegMuscleScorePath, "shared.leg.muscle.score"),
                ("btx-btn tile wheel2", BmiPath, "shared.bmi"));
            RenderMenuRow(builder, 36, ("btx-btn tile physique", PhysiqueScorePath, "shared.physique.score"));
            RenderMenuRow(builder, 37, ("btx-btn tile wheel", BravivanScorePath, "shared.bravivan.score"));
        }

        // SetScrollValue reads this input by its id just before a tile navigates away.
        builder.AddMarkupContent(38, $"<input type=\"hidden\" id=\"hdnScrollValue\" class=\"hdnScrollValue\" {ScopeAttribute}>");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<MenuFooter>(39);
        builder.CloseComponent();
    }

    /// <summary>
    /// Wraps any number of tiles in one row div; opening a region lets every call reuse the inner
    /// sequence numbers 0 to 2 without clashing with other rows.
    /// </summary>
    private void RenderMenuRow(RenderTreeBuilder builder, int sequence,
        params (string TileClass, string Path, string TextKey)[] items)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", MenuRowClass);
        builder.AddAttribute(2, ScopeAttribute);
        foreach (var item in items)
        {
            RenderMenuItem(builder, item.TileClass, item.Path, item.TextKey);
        }
        builder.CloseElement();
        builder.CloseRegion();
    }

    private void RenderMenuItem(RenderTreeBuilder builder, string tileClass, string path, string textKey)
    {
        // Each tile opens its own region at sequence 3, so repeated tiles in one row share the
        // same inner numbering.
        builder.OpenRegion(3);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "result-menu-item");
        builder.AddAttribute(2, ScopeAttribute);
        builder.OpenComponent<NavLink>(3);
        builder.AddComponentParameter(4, "class", tileClass);
        // The lambda captures this tile's path, so each click goes through NavigateToUrl to its
        // own page.
        builder.AddComponentParameter(5, "onclick",
            EventCallback.Factory.Create<MouseEventArgs>(this, () => NavigateToUrl(path)));
        // The label is passed as a render fragment and looked up in the localizer each time the
        // tile renders.
        builder.AddAttribute(6, "ChildContent",
            (RenderFragment)(content => content.AddContent(7, Localizer[textKey].Value)));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseRegion();
    }

    protected override async Task OnInitializedAsync()
    {
        // Asks for one reading and only tests whether any came back. This runs outside the try, so
        // an exception here skips the alert below and surfaces from initialization.
        isReadingAvailable = (await readingService!.GetAsync(1)).Any();
        try
        {
            if (Sync)
            {
                ShowSyncLoading = true;
                // Resets the stored scroll so the page opens at the top once the sync has run.
                Preferences.Default.Set("scrollValue", 0);
                var user = await userService.GetUserAsync();
                var response = await syncService!.SyncDatabaseForLoginAsync(user.Data.UserId);
                // Checks again because the sync may have brought down readings that were missing
                // before.
                isReadingAvailable = (await readingService!.GetAsync(1)).Any();
                ShowSyncLoading = false;
                // Only a failed response whose status is Unauthenticated leads to logout; any
                // other failure leaves the user on this page without a message.
                if (!response.IsSuccessful && response.StatusCode == (int)ApiInternalStatusCode.Unauthenticated)
                {
                    navigationManager!.NavigateTo("/account/logout", false, false);
                }
            }

        }
        catch (Exception exception)
        {
            // Clears the overlay so a failed sync does not leave it on screen, then shows the
            // exception message through the JavaScript Alert function.
            ShowSyncLoading = false;
            await JS.InvokeVoidAsync("Alert", Localizer["shared.error"].Value, exception.Message,
                Localizer["shared.ok"].Value, "error");
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Runs after every render, not just the first, so the stored scroll value is pushed to the
        // page each time it re-renders.
        await GetScrollValue();
    }

    private async Task NavigateToUrl(string path)
    {
        // Checks again at click time, because the tiles are drawn from isReadingAvailable, which
        // was read when the page loaded. Without a reading, the user gets an alert and stays on this
        // page.
        var readingExist = await readingService!.ReadingExistAsync();
        if (!readingExist)
        {
            await JS.InvokeVoidAsync("Alert", Localizer["shared.error"].Value,
                Localizer["user.no.scan.data.message"].Value, Localizer["shared.ok"].Value,
                "error");
            return;
        }

        await SetScrollValue();
        // The haptic click fires only after the reading check has passed and the scroll value has
        // been saved.
        HapticFeedback.Default.Perform(HapticFeedbackType.Click);
        navigationManager!.NavigateTo(path, false, false);
    }

    private async Task GetScrollValue()
    {
        // Falls back to 0 when no value has been stored yet.
        var scrollValue = Preferences.Default.Get("scrollValue", 0);
        await JS.InvokeVoidAsync("RenderUserHome", scrollValue);
    }

    private async Task SetScrollValue()
    {
        var inputVal = await JS.InvokeAsync<string>("GetInputValue", "hdnScrollValue");
        // A missing or empty value leaves the previously stored scroll untouched; non-numeric text
        // would make Convert.ToInt32 throw.
        if (string.IsNullOrEmpty(inputVal)) return;
        Preferences.Default.Set("scrollValue", Convert.ToInt32(inputVal));
    }
}
