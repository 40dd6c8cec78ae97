/*
 * Renders the water mass index page itself rather than through a shared wheel component. On
 * initialization it fetches readings through the reading service and has the metric service shape
 * them into water models. Until that list exists only the header and footer appear; afterwards
 * RenderSlide emits one slide per model, using three helpers that each claim a fixed block of
 * sequence numbers. A script function is invoked after every render.
 */
using bravivan.mobile.Components.Pages._Shared;
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace bravivan.mobile.Components.Pages.Result.Water;

[Route("/water/index")]
public class Index : ComponentBase
{
    [Inject] private IJSRuntime JS { get; set; } = null!;
    [Inject] private LoginState loginState { get; set; } = null!;
    [Inject] private IReadingService readingService { get; set; } = null!;
    [Inject] private IWaterMassMetricService metricService { get; set; } = null!;
    [Inject] private IStringLocalizer<TextResource> Localizer { get; set; } = null!;

    /// <summary>
    /// Null until OnInitializedAsync finishes. An empty list still renders the section and menu,
    /// just with no slides.
    /// </summary>
    List<WaterModel>? Model;

    protected override async Task OnInitializedAsync()
    {
        var readings = await readingService.GetByBodyMetricTypeIdsAsync(metricService.MetricTypes, 10);
        Model = metricService.GetIndexData<WaterModel>(readings);
    }

    /// <summary>
    /// firstRender is not checked, so RenderHumanBody runs after each render, including the one
    /// that first shows the slides.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await JS.InvokeVoidAsync("RenderHumanBody");
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "page-slide-in-from-right");

        builder.OpenComponent<_ResultPageHeader>(2);
        builder.AddComponentParameter(3, "Title", Localizer["shared.water"].Value);
        builder.AddComponentParameter(4, "InfoKey", "WaterIndex");
        builder.CloseComponent();

        // While readings load, only the header, the empty outer div and the footer are produced.
        if (Model != null)
        {
            builder.OpenElement(5, "section");
            builder.AddAttribute(6, "class", "dashboard-pages");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "dashboard-content center-content");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "human-container");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "body-slider comn-slide-arws");

            // Every slide reuses the same sequence numbers, as repeated loop output does in
            // Blazor; the index only feeds the radio group name.
            for (var i = 0; i < Model.Count; i++)
            {
                RenderSlide(builder, Model[i], i);
            }

            // These three closes end body-slider, human-container and dashboard-content, so the
            // metric menu sits inside the section beside the slider.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Numbering resumes at 160, above the 20 to 150 range RenderSlide uses, so the two
            // never collide.
            builder.AddMarkupContent(160, " ");
            builder.OpenComponent<_MetricMenu>(161);
            builder.AddComponentParameter(162, "CompareLink", "/water/compare");
            builder.AddComponentParameter(163, "GoalLink", "/water/goal");
            builder.AddComponentParameter(164, "TrackLink", "/water/track");
            builder.AddComponentParameter(165, "IndexLink", "/water/index");
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.CloseElement();

        builder.AddMarkupContent(170, " ");
        builder.OpenComponent<MenuFooter>(171);
        builder.CloseComponent();
    }

    private void RenderSlide(RenderTreeBuilder builder, WaterModel model, int index)
    {
        // Gives each slide its own radio group: index 0 yields "0UnitType", so a choice on one
        // slide leaves the other slides' selection alone.
        var groupName = $"{index}UnitType";

        builder.OpenElement(20, "div");
        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "class", "body-container");
        builder.AddMarkupContent(23, "<div class=\"body-image\"><img src=\"/images/human/water-mass-body.png\" alt></div> ");

        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", "body-details-container");

        builder.OpenElement(26, "div");
        builder.AddAttribute(27, "class", "body-title");
        builder.OpenElement(28, "p");
        builder.AddContent(29, Localizer["result.total.water.mass"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(30, " ");
        builder.OpenElement(31, "div");
        builder.AddAttribute(32, "class", "total-count");
        // AddMetric takes three numbers (33, 34, 35), which is why the next literal is 36; the
        // same gap follows the call at 37.
        AddMetric(builder, 33, "h3", "kg-metric", model.WaterMassAsStr);
        builder.AddMarkupContent(36, " ");
        AddMetric(builder, 37, "h3", "change-metric", model.WaterMassChangeAsStr);
        builder.AddMarkupContent(40, " ");
        builder.OpenElement(41, "h3");
        builder.AddAttribute(42, "class", "percentage-metric");
        builder.AddContent(43, model.WaterPercentageAsStr);
        builder.AddContent(44, "%");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(45, " ");
        builder.OpenElement(46, "div");
        builder.AddAttribute(47, "class", "body-details");
        // RenderFluidRecord takes seventeen numbers, so 50 covers 50 to 66 and 70 covers 70 to 86,
        // leaving 69 free for the whitespace.
        RenderFluidRecord(builder, 50, "water-intra", Localizer["result.intracellular.fluid"].Value,
            model.IntraCellularWaterMassAsStr, model.IntraCellularWaterMassChangeAsStr, model.IntraCellularWaterPercentageAsStr);
        builder.AddMarkupContent(69, " ");
        RenderFluidRecord(builder, 70, "water-extra", Localizer["result.extracellular.fluid"].Value,
            model.ExtraCellularWaterMassAsStr, model.ExtraCellularWaterMassChangeAsStr, model.ExtraCellularWaterPercentageAsStr);
        builder.CloseElement();

        builder.AddMarkupContent(90, " ");
        // The radios carry only value and data-sync attributes, with no Blazor event handler
        // bound, so a selection never changes this component's state.
        builder.OpenElement(91, "div");
        builder.AddAttribute(92, "class", "body-settings");
        // RenderUnitOption spans sixteen numbers: options start at 95, 112 and 129, whitespace
        // sits at 111 and 128, and the last option ends at 144, just before 145.
        RenderUnitOption(builder, 95, Localizer[metricService.InUnitNameLocalisation].Value, groupName, "kg", "1");
        builder.AddMarkupContent(111, " ");
        RenderUnitOption(builder, 112, Localizer["result.as.percentage"].Value, groupName, "percentage", "2");
        builder.AddMarkupContent(128, " ");
        RenderUnitOption(builder, 129, Localizer["result.what.changed"].Value, groupName, "change", "3");
        builder.CloseElement();

        // These close body-details-container and body-container. The date badge that follows still
        // belongs to the slide's outer div, which the final close ends.
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(145, " ");
        builder.OpenElement(146, "div");
        builder.AddAttribute(147, "class", "body-container-date");
        builder.OpenElement(148, "span");
        builder.AddAttribute(149, "class", "btn btn-primary");
        builder.AddContent(150, model.DateAsStr);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Takes sequence, sequence + 1 and sequence + 2, so callers must leave a gap of three. A null
    /// value leaves the element empty.
    /// </summary>
    private static void AddMetric(RenderTreeBuilder builder, int sequence, string tag, string cssClass, object? value)
    {
        builder.OpenElement(sequence, tag);
        builder.AddAttribute(sequence + 1, "class", cssClass);
        builder.AddContent(sequence + 2, value);
        builder.CloseElement();
    }

    /// <summary>
    /// Emits a row holding a circle div styled by circleClass, the label and three metric spans. It
    /// uses sequence through sequence + 16, because its last AddMetric call starts at + 14.
    /// </summary>
    private static void RenderFluidRecord(RenderTreeBuilder builder, int sequence, string circleClass, string label,
        object? mass, object? change, object? percentage)
    {
        builder.OpenElement(sequence, "div");
        builder.AddAttribute(sequence + 1, "class", "body-details-record");
        builder.OpenElement(sequence + 2, "p");
        builder.AddMarkupContent(sequence + 3, $"<div class=\"circle {circleClass}\"></div> ");
        builder.AddContent(sequence + 4, label);
        builder.AddMarkupContent(sequence + 5, " ");
        AddMetric(builder, sequence + 6, "span", "kg-metric", mass);
        builder.AddMarkupContent(sequence + 9, " ");
        AddMetric(builder, sequence + 10, "span", "change-metric", change);
        builder.AddMarkupContent(sequence + 13, " ");
        AddMetric(builder, sequence + 14, "span", "percentage-metric", percentage);
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Emits a labeled radio input plus a checkmark span, using sequence through sequence + 15, so
    /// successive calls must start at least sixteen apart.
    /// </summary>
    private static void RenderUnitOption(RenderTreeBuilder builder, int sequence, string label, string groupName,
        string value, string sync)
    {
        builder.OpenElement(sequence, "div");
        builder.AddAttribute(sequence + 1, "class", "body-radio-text flex space-between vertical-center");
        builder.OpenElement(sequence + 2, "p");
        builder.AddContent(sequence + 3, label);
        builder.CloseElement();
        builder.AddMarkupContent(sequence + 4, " ");
        builder.OpenElement(sequence + 5, "div");
        builder.AddAttribute(sequence + 6, "class", "radio-con");
        builder.OpenElement(sequence + 7, "label");
        builder.AddAttribute(sequence + 8, "class", "radio-container");
        builder.OpenElement(sequence + 9, "input");
        builder.AddAttribute(sequence + 10, "type", "radio");
        builder.AddAttribute(sequence + 11, "name", groupName);
        builder.AddAttribute(sequence + 12, "value", value);
        builder.AddAttribute(sequence + 13, "data-sync", sync);
        builder.AddAttribute(sequence + 14, "class", "radio-metric");
        builder.CloseElement();
        builder.AddMarkupContent(sequence + 15, " <span class=\"checkmark\"></span>");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
