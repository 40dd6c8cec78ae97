/*
 * Maps the weight goal route to the shared goal view with a localized title, a weight metric
 * service, body weight as the main metric and height as a secondary one, plus the page URL, a key
 * and sibling links.
 */
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using bravivan.shared.constant.enums;

namespace bravivan.mobile.Components.Pages.Result.Weight;

[Route("/weight/goal")]
public class Goal : ComponentBase
{
    [Inject] private IStringLocalizer<TextResource> Localizer { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<_Goal>(0);
        builder.AddComponentParameter(1, "Title", Localizer["result.goal"].Value);
        builder.AddComponentParameter(2, "MetricService", new WeightMetricService());
        builder.AddComponentParameter(3, "BodyMetricTypeId", (byte)BodyMetricType.BodyWeight);
        builder.AddComponentParameter(4, "Url", "/weight/goal");
        // Passed as a nullable byte; the water goal page uses the same form, with body weight as
        // its secondary metric.
        builder.AddComponentParameter(5, "SecondaryBodyMetricTypeId", (byte?)BodyMetricType.Height);
        builder.AddComponentParameter(6, "Key", "WeightGoal");
        builder.AddComponentParameter(7, "CompareLink", "/weight/compare");
        builder.AddComponentParameter(8, "GoalLink", "/weight/goal");
        builder.AddComponentParameter(9, "TrackLink", "/weight/track");
        builder.AddComponentParameter(10, "IndexLink", "/weight/index");
        builder.CloseComponent();
    }
}
