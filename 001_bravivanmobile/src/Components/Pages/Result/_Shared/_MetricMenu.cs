/*
 * Renders a row of round navigation links for a result page: a back link to IndexLink always, then
 * goal, compare and track links only for the addresses the parent sets to a non-empty value. Each
 * link pairs a static icon with a label from the localizer. After each render it calls the
 * PointCurrentPage script, found by name on the JavaScript side of the page.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using bravivan.mobile.Resources.Resource.Text;

namespace bravivan.mobile.Components.Pages.Result._Shared;

public class _MetricMenu : ComponentBase
{
    [Inject]
    private LoginState loginState { get; set; } = default!;
    [Inject]
    private IJSRuntime JS { get; set; } = default!;

    [Inject]
    private IStringLocalizer<TextResource> Localizer { get; set; } = default!;

    /// <summary>
    /// Target of the back link; it is rendered even when empty, unlike the other three links.
    /// </summary>
    [Parameter]
    public string IndexLink { get; set; } = string.Empty;

    /// <summary>
    /// Empty or null hides the goal link entirely, and the default is empty, so a parent that omits
    /// it gets no goal entry.
    /// </summary>
    [Parameter]
    public string GoalLink { get; set; } = string.Empty;

    [Parameter]
    public string CompareLink { get; set; } = string.Empty;

    [Parameter]
    public string TrackLink { get; set; } = string.Empty;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "weight dash-record-content flex align-center horizontal-center");
        // Fixed id, the same on every render and in every instance.
        builder.AddAttribute(2, "id", "metricMenu-Div");

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "dash-record sml-circle");
        builder.OpenElement(5, "a");
        builder.AddAttribute(6, "href", IndexLink);
        // The icon markup is static text; the bare alt attribute gives the image an empty
        // alternative text.
        builder.AddMarkupContent(7, "<div class=\"gradient-rounded\"><img src=\"/images/lft-icon.svg\" alt></div>");
        builder.OpenElement(8, "h3");
        builder.AddContent(9, Localizer["shared.back"].Value);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // IsNullOrEmpty covers both unset and blank values, so a parent passing null also hides
        // the entry; _WheelIndex's link parameters default to null.
        if (!string.IsNullOrEmpty(GoalLink))
        {
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "dash-record sml-circle");
            builder.OpenElement(12, "a");
            builder.AddAttribute(13, "href", GoalLink);
            builder.AddMarkupContent(14, "<div class=\"gradient-rounded\"><img src=\"/images/goal-icon.svg\" alt></div>");
            builder.OpenElement(15, "h3");
            builder.AddContent(16, Localizer["result.goal"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        if (!string.IsNullOrEmpty(CompareLink))
        {
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "dash-record sml-circle");
            builder.OpenElement(19, "a");
            builder.AddAttribute(20, "href", CompareLink);
            builder.AddMarkupContent(21, "<div class=\"gradient-rounded\"><img src=\"/images/compare-icon.svg\" alt></div>");
            builder.OpenElement(22, "h3");
            builder.AddContent(23, Localizer["result.compare"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        if (!string.IsNullOrEmpty(TrackLink))
        {
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "dash-record sml-circle");
            builder.OpenElement(26, "a");
            builder.AddAttribute(27, "href", TrackLink);
            builder.AddMarkupContent(28, "<div class=\"gradient-rounded\"><img src=\"/images/track-icon.svg\" alt></div>");
            builder.OpenElement(29, "h3");
            builder.AddContent(30, Localizer["result.track"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Runs after every render, including the first and after parameter changes, and passes the
    /// script no arguments.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await JS.InvokeVoidAsync("PointCurrentPage");
    }
}
