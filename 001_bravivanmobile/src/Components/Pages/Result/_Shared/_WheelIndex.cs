/*
 * A shared index page for a metric that is configured entirely by parameters. The supplied metric
 * service names the metric types to load, turns readings into wheel models, and provides the unit
 * symbol and the unit-name key. OnInitializedAsync loads readings for those types, and the page
 * then renders one _Wheel per model in a slider, followed by a _MetricMenu with the given links.
 * Until the models arrive, only the header, an empty wrapper and the footer are shown. After every
 * render, the RenderGaugeMeters script is called with the unit symbol.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using bravivan.mobile.Components.Pages._Shared;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.shared.metric;

namespace bravivan.mobile.Components.Pages.Result._Shared;

public class _WheelIndex : ComponentBase
{
    [Parameter]
    public string Title { get; set; } = null!;
    /// <summary>
    /// Must be set by the parent before initialization, since OnInitializedAsync reads MetricTypes
    /// from it and the render reads its unit values.
    /// </summary>
    [Parameter]
    public IBaseMetricService MetricService { get; set; } = null!;    
    [Parameter]
    public string IndexLink { get; set; } = null!;    
    [Parameter]
    public string CompareLink { get; set; } = null!;
    [Parameter]
    public string GoalLink { get; set; } = null!;
    [Parameter]
    public string TrackLink { get; set; } = null!;
    [Parameter]
    public string Key{ get; set; } = null!;

    [Inject]
    private IJSRuntime JS { get; set; } = default!;

    [Inject]
    IReadingService readingService { get; set; } = default!;

    [Inject]
    private IStringLocalizer<TextResource> Localizer { get; set; } = default!;

    /// <summary>
    /// Null while loading; holds the models that MetricService.GetIndexData builds from the loaded
    /// readings.
    /// </summary>
    private List<BaseMeasurementWheelModel>? Wheels;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "page-slide-in-from-right");

        builder.OpenComponent<_ResultPageHeader>(2);
        builder.AddComponentParameter(3, "Title", Title);
        builder.AddComponentParameter(4, "InfoKey", Key);
        builder.CloseComponent();

        if (Wheels != null)
        {
            builder.OpenElement(5, "section");
            builder.AddAttribute(6, "class", "dashboard-pages");

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "dashboard-content center-content");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "gauge-slick-slider-container fix-gauge-width");

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "gauge-slider comn-slide-arws");

            for (int wheelIndex = 0; wheelIndex < Wheels.Count(); wheelIndex++)
            {
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "dashboard-gauge flex col vertical-center");
                builder.OpenComponent<_Wheel>(15);
                builder.AddComponentParameter(16, "WheelModel", Wheels[wheelIndex]);
                builder.AddComponentParameter(17, "UnitSymbol", MetricService.UnitSymbol);
                builder.AddComponentParameter(18, "UnitName", Localizer[MetricService.InUnitNameLocalisation].Value);
                // Passes the zero-based position of this wheel in the slider.
                builder.AddComponentParameter(19, "Index", wheelIndex);
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // The menu sits inside the section, after the slider containers close, so it only
            // appears once Wheels is loaded.
            builder.OpenComponent<_MetricMenu>(21);
            builder.AddComponentParameter(22, "CompareLink", CompareLink);
            builder.AddComponentParameter(23, "GoalLink", GoalLink);
            builder.AddComponentParameter(24, "TrackLink", TrackLink);
            builder.AddComponentParameter(25, "IndexLink", IndexLink);
            builder.CloseComponent();

            builder.CloseElement();
        }

        builder.CloseElement();

        builder.OpenComponent<MenuFooter>(27);
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {            
        // MetricTypes and the count 10 are both handed to the reading service, and its result goes
        // straight into GetIndexData.
        var readings = await readingService.GetByBodyMetricTypeIdsAsync(MetricService.MetricTypes, 10);
        Wheels = MetricService.GetIndexData<BaseMeasurementWheelModel>(readings);                              
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
            // Unlike the score page, this call has no data check, so it runs after every render,
            // including the first one while Wheels is still null.
            await JS.InvokeVoidAsync("RenderGaugeMeters", MetricService.UnitSymbol);
    }    
}
