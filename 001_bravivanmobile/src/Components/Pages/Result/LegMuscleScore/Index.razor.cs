using bravivan.mobile.Resources.Resource.Text;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace bravivan.mobile.Components.Pages.Result.LegMuscleScore;

/// <summary>
/// Blazor component for displaying the Index page in the LegMuscleScore segment.
/// </summary>
[Route("/legMuscleScore/index")]
public class Index : ComponentBase
{
    /// <summary>
    /// Gets or sets the localizer instance for provides access to localized strings.
    /// </summary>
    [Inject]
    private IStringLocalizer<TextResource> Localizer { get; set; } = default!;

    /// <summary>
    /// Builds the render tree for the component, 
    /// rendering the _WheelIndex shared component with parameters for the LegMuscleScore segment.
    /// </summary>
    /// <param name="__builder">The builder used to construct the render tree.</param>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The overview title uses the metric-name key "shared.leg.muscle.score" rather than a
        // page-type key.
        __builder.OpenComponent<_Shared._WheelIndex>(0);
        __builder.AddComponentParameter(1, "Title", (string)Localizer["shared.leg.muscle.score"]);
        __builder.AddComponentParameter(2, "MetricService", new LegMuscleScoreMetricService());
        // Each page passes its own Key, "LegMuscleScoreIndex" here, so pages using the same shared
        // view stay apart.
        __builder.AddComponentParameter(3, "Key", "LegMuscleScoreIndex");
        // The four links must match the routes declared on this segment's pages, or the in-view
        // navigation leads to no page.
        __builder.AddComponentParameter(4, "CompareLink", "/legMuscleScore/compare");
        __builder.AddComponentParameter(5, "GoalLink", "/legMuscleScore/goal");
        __builder.AddComponentParameter(6, "TrackLink", "/legMuscleScore/track");
        __builder.AddComponentParameter(7, "IndexLink", "/legMuscleScore/index");
        __builder.CloseComponent();
    }
}
