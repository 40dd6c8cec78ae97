using bravivan.mobile.Resources.Resource.Text;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using bravivan.shared.constant.enums;

namespace bravivan.mobile.Components.Pages.Result.LegMuscleScore;

/// <summary>
/// Blazor component for displaying the Goal page in the LegMuscleScore segment.
/// </summary>
[Route("/legMuscleScore/goal")]
public class Goal : ComponentBase
{
    /// <summary>
    /// Gets or sets the localizer instance for provides access to localized strings.
    /// </summary>
    [Inject]
    private IStringLocalizer<TextResource> Localizer { get; set; } = default!;

    /// <summary>
    /// Builds the render tree for the component, 
    /// rendering the _Goal shared component with parameters for the LegMuscleScore segment.
    /// </summary>
    /// <param name="__builder">The builder used to construct the render tree.</param>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Unlike the metabolic age and fat goal pages, no secondary metric id is passed here, so
        // the shared goal view receives no SecondaryBodyMetricTypeId.
        __builder.OpenComponent<_Shared._Goal>(0);
        __builder.AddComponentParameter(1, "Title", (string)Localizer["result.goal"]);
        __builder.AddComponentParameter(2, "MetricService", new LegMuscleScoreMetricService());
        // Id 30 must match the id the leg muscle track page passes, so the goal and track pages
        // use the same metric.
        __builder.AddComponentParameter(3, "BodyMetricTypeId", (byte)BodyMetricType.LegMuscleScore);
        // Url matches this component's route "/legMuscleScore/goal".
        __builder.AddComponentParameter(4, "Url", "/legMuscleScore/goal");
        __builder.AddComponentParameter(5, "Key", "LegMuscleScoreGoal");
        __builder.AddComponentParameter(6, "CompareLink", "/legMuscleScore/compare");
        __builder.AddComponentParameter(7, "GoalLink", "/legMuscleScore/goal");
        __builder.AddComponentParameter(8, "TrackLink", "/legMuscleScore/track");
        __builder.AddComponentParameter(9, "IndexLink", "/legMuscleScore/index");
        __builder.CloseComponent();
    }
}
