using bravivan.mobile.Resources.Resource.Text;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using bravivan.shared.constant.enums;

namespace bravivan.mobile.Components.Pages.Result.MetabolicAge;

/// <summary>
///Blazor component for displaying the Goal page in the Metabolic Age segment.
/// </summary>
[Route("/metabolicAge/goal")]
public class Goal : ComponentBase
{
    /// <summary>
    /// Gets or sets the localizer instance for provides access to localized strings.
    /// </summary>
    [Inject]
    IStringLocalizer<TextResource> Localizer { get; set; } = default!;
    /// <summary>
    /// Builds the render tree for the component, 
    /// rendering the _Goal shared component with parameters for the Metabolic Age segment.
    /// </summary>
    /// <param name="__builder">The builder used to construct the render tree.</param>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // The sequence numbers 0 to 10 must stay fixed and unique within this method; Blazor diffs
        // renders by them, so renumbering or reusing one makes it rebuild the shared goal view
        // instead of updating it.
        __builder.OpenComponent<_Shared._Goal>(0);
        __builder.AddComponentParameter(1, "Title", (string)Localizer["result.goal"]);
        // A new service instance is created on every render, so no state held in it survives from
        // one render to the next.
        __builder.AddComponentParameter(2, "MetricService", new MetabolicAgeMetricService());
        // The metric id 15 is passed as a byte because the parameter is typed as byte; passing a
        // plain int literal would fail the parameter type check at render time.
        __builder.AddComponentParameter(3, "BodyMetricTypeId", (byte)BodyMetricType.MetabolicAge);
        __builder.AddComponentParameter(4, "Url", "/metabolicAge/goal");
        // The secondary id is passed as a nullable byte, so pages without a second metric can omit
        // it and it stays null.
        __builder.AddComponentParameter(5, "SecondaryBodyMetricTypeId", (byte?)BodyMetricType.Age);
        __builder.AddComponentParameter(6, "Key", "MetabolicAgeGoal");
        __builder.AddComponentParameter(7, "CompareLink", "/metabolicAge/compare");
        __builder.AddComponentParameter(8, "GoalLink", "/metabolicAge/goal");
        __builder.AddComponentParameter(9, "TrackLink", "/metabolicAge/track");
        __builder.AddComponentParameter(10, "IndexLink", "/metabolicAge/index");
        __builder.CloseComponent();
    }
}
