using bravivan.mobile.Resources.Resource.Text;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using bravivan.shared.constant.enums;

namespace bravivan.mobile.Components.Pages.Result.Fat;

/// <summary>
/// Blazor component for displaying the Goal page in the Fat segment.
/// </summary>
[Route("/fat/goal")]
public class Goal : ComponentBase
{
    /// <summary>
    /// Gets or sets the localizer instance for provides access to localized strings.
    /// </summary>
    [Inject]
    private IStringLocalizer<TextResource> Localizer { get; set; } = default!;

    /// <summary>
    /// Builds the render tree for the component, 
    /// rendering the _Goal shared component with parameters for the Fat segment.
    /// </summary>
    /// <param name="__builder">The builder used to construct the render tree.</param>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The fat goal passes both a primary id of 3 and a secondary id of 1; the primary is a
        // byte and the secondary a nullable byte.
        __builder.OpenComponent<_Shared._Goal>(0);
        __builder.AddComponentParameter(1, "Title", (string)Localizer["result.goal"]);
        __builder.AddComponentParameter(2, "MetricService", new FatMassMetricService());
        __builder.AddComponentParameter(3, "BodyMetricTypeId", (byte)BodyMetricType.FatMass);
        // Url matches this component's route "/fat/goal".
        __builder.AddComponentParameter(4, "Url", "/fat/goal");
        // The secondary id is passed as a nullable byte, like the metabolic age goal page passes
        // 18.
        __builder.AddComponentParameter(5, "SecondaryBodyMetricTypeId", (byte?)BodyMetricType.BodyWeight);
        // The Key "FatGoal" must stay distinct from the keys of the other fat pages.
        __builder.AddComponentParameter(6, "Key", "FatGoal");
        __builder.AddComponentParameter(7, "CompareLink", "/fat/compare");
        __builder.AddComponentParameter(8, "GoalLink", "/fat/goal");
        __builder.AddComponentParameter(9, "TrackLink", "/fat/track");
        __builder.AddComponentParameter(10, "IndexLink", "/fat/index");
        __builder.CloseComponent();
    }
}
