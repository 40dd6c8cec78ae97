using bravivan.mobile.Resources.Resource.Text;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace bravivan.mobile.Components.Pages.Result.MetabolicAge;

/// <summary>
/// Blazor component for displaying the Index page in the Metabolic Age segment.
/// </summary>
[Route("/metabolicAge/index")]
public class Index : ComponentBase
{
    /// <summary>
    /// Gets or sets the localizer instance for provides access to localized strings.
    /// </summary>
    [Inject]
    IStringLocalizer<TextResource> Localizer { get; set; } = default!;

    /// <summary>
    /// Builds the render tree for the component, 
    /// rendering the _WheelIndex shared component with parameters for the Metabolic Age segment.
    /// </summary>
    /// <param name="__builder">The builder used to construct the render tree.</param>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The overview takes no metric id or Url; it only receives the service, a Key and the four
        // sibling links.
        __builder.OpenComponent<_Shared._WheelIndex>(0);
        // The title uses the metric's own name, not a generic result key as the compare, goal and
        // track pages do.
        __builder.AddComponentParameter(1, "Title", (string)Localizer["shared.metabolic.age"]);
        __builder.AddComponentParameter(2, "MetricService", new MetabolicAgeMetricService());
        // The Key must differ from the other pages' keys; here it is "MetabolicAgeIndex" against
        // "MetabolicAgeGoal" and "MetabolicAgeTrack".
        __builder.AddComponentParameter(3, "Key", "MetabolicAgeIndex");
        __builder.AddComponentParameter(4, "CompareLink", "/metabolicAge/compare");
        __builder.AddComponentParameter(5, "GoalLink", "/metabolicAge/goal");
        __builder.AddComponentParameter(6, "TrackLink", "/metabolicAge/track");
        __builder.AddComponentParameter(7, "IndexLink", "/metabolicAge/index");
        __builder.CloseComponent();
    }
}
