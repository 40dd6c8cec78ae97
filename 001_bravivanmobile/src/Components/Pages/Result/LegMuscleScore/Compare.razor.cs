using bravivan.mobile.Resources.Resource.Text;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace bravivan.mobile.Components.Pages.Result.LegMuscleScore;

/// <summary>
/// Blazor component for displaying the Compare page in the LegMuscleScore segment.
/// </summary>
[Route("/legMuscleScore/compare")]
public class Compare : ComponentBase
{
    /// <summary>
    /// Gets or sets the localizer instance for provides access to localized strings.
    /// </summary>
    [Inject]
    private IStringLocalizer<TextResource> Localizer { get; set; } = default!;

    /// <summary>
    /// Builds the render tree for the component, 
    /// rendering the _WheelCompareIndex shared component with parameters for the LegMuscleScore segment.
    /// </summary>
    /// <param name="__builder">The builder used to construct the render tree.</param>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The compare page passes no metric id, only the service, a Key and the four sibling
        // links.
        __builder.OpenComponent<_Shared._WheelCompareIndex>(0);
        __builder.AddComponentParameter(1, "Title", (string)Localizer["result.compare"]);
        // The leg muscle score service must match the one used on this segment's goal, overview
        // and track pages, or the compare view shows another metric's data.
        __builder.AddComponentParameter(2, "MetricService", new LegMuscleScoreMetricService());
        // The Key "LegMuscleScoreCompare" keeps this page distinct from the other leg muscle pages
        // that share views.
        __builder.AddComponentParameter(3, "Key", "LegMuscleScoreCompare");
        // CompareLink points to this page's own route, so the compare entry in the shared
        // navigation leads back here.
        __builder.AddComponentParameter(4, "CompareLink", "/legMuscleScore/compare");
        __builder.AddComponentParameter(5, "GoalLink", "/legMuscleScore/goal");
        __builder.AddComponentParameter(6, "TrackLink", "/legMuscleScore/track");
        __builder.AddComponentParameter(7, "IndexLink", "/legMuscleScore/index");
        __builder.CloseComponent();
    }
}
