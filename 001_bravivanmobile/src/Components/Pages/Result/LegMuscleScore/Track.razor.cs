using bravivan.mobile.Resources.Resource.Text;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using bravivan.shared.constant.enums;

namespace bravivan.mobile.Components.Pages.Result.LegMuscleScore;

/// <summary>
/// Blazor component for displaying the Track page in the LegMuscleScore segment.
/// </summary>
[Route("/legMuscleScore/track/{year?}")]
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
    /// rendering the _Track shared component with parameters for the LegMuscleScore segment.
    /// </summary>
    /// <param name="__builder">The builder used to construct the render tree.</param>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Parameters are added in a different order than in the metabolic age track page; only the
        // names matter for binding, but sequence numbers must stay unique.
        __builder.OpenComponent<_Shared._Track>(0);
        __builder.AddComponentParameter(1, "Title", (string)Localizer["result.track"]);
        // Id 30 must agree with the leg muscle goal page's id so the yearly progress and the goal
        // read the same metric.
        __builder.AddComponentParameter(2, "BodyMetricTypeId", (byte)BodyMetricType.LegMuscleScore);
        // Url omits the optional {year?} segment; with 2022 as the year the full route is
        // "/legMuscleScore/track/2022".
        __builder.AddComponentParameter(3, "Url", "/legMuscleScore/track");
        // Year is empty when no year segment is present in the route.
        __builder.AddComponentParameter(4, "Year", Year);
        __builder.AddComponentParameter(5, "MetricService", new LegMuscleScoreMetricService());
        __builder.AddComponentParameter(6, "CompareLink", "/legMuscleScore/compare");
        __builder.AddComponentParameter(7, "GoalLink", "/legMuscleScore/goal");
        __builder.AddComponentParameter(8, "TrackLink", "/legMuscleScore/track");
        __builder.AddComponentParameter(9, "IndexLink", "/legMuscleScore/index");
        __builder.AddComponentParameter(10, "Key", "LegMuscleScoreTrack");
        __builder.CloseComponent();
    }
}
