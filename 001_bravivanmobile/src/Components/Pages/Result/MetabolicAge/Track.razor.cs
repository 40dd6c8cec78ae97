using bravivan.mobile.Resources.Resource.Text;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using bravivan.shared.constant.enums;

namespace bravivan.mobile.Components.Pages.Result.MetabolicAge;

/// <summary>
/// Blazor component for displaying the Track page in the Metabolic Age segment.
/// </summary>
[Route("/metabolicAge/track/{year?}")]
public class Track : ComponentBase
{
    /// <summary>
    /// Gets or sets the localizer instance for provides access to localized strings.
    /// </summary>
    [Inject]
    private IStringLocalizer<TextResource> Localizer { get; set; } = default!;

    /// <summary>
    /// Parameter for the year to track.
    /// </summary>
    [Parameter]
    public string Year { get; set; } = string.Empty;

    /// <summary>
    /// Builds the render tree for the component, 
    /// rendering the _Track shared component with parameters for the Metabolic Age segment.
    /// </summary>
    /// <param name="__builder">The builder used to construct the render tree.</param>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The route parameter {year?} is optional, so Year stays an empty string when the page is
        // opened as "/metabolicAge/track" with no year.
        __builder.OpenComponent<_Shared._Track>(0);
        __builder.AddComponentParameter(1, "Title", (string)Localizer["result.track"]);
        // This id must match the metabolic age goal page's id (15), so both pages read the same
        // metric.
        __builder.AddComponentParameter(2, "BodyMetricTypeId", (byte)BodyMetricType.MetabolicAge);
        // Url is the base path without the year segment, so the shared view can append a year to
        // it; "/metabolicAge/track" with 2023 gives "/metabolicAge/track/2023".
        __builder.AddComponentParameter(3, "Url", "/metabolicAge/track");
        // Year is forwarded as the raw route text and is not parsed or checked here.
        __builder.AddComponentParameter(4, "Year", Year);
        __builder.AddComponentParameter(5, "MetricService", new MetabolicAgeMetricService());
        __builder.AddComponentParameter(6, "Key", "MetabolicAgeTrack");
        __builder.AddComponentParameter(7, "CompareLink", "/metabolicAge/compare");
        __builder.AddComponentParameter(8, "GoalLink", "/metabolicAge/goal");
        __builder.AddComponentParameter(9, "IndexLink", "/metabolicAge/index");
        __builder.AddComponentParameter(10, "TrackLink", "/metabolicAge/track");
        __builder.CloseComponent();
    }
}
