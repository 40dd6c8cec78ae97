/*
 * Maps the water goal route to the shared goal view with a localized title, a water mass metric
 * service, water mass as the main metric and body weight as a secondary one, plus the page URL, a
 * key and sibling links.
 */
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using bravivan.shared.constant.enums;

namespace bravivan.mobile.Components.Pages.Result.Water;

[Route("/water/goal")]
public class Goal : ComponentBase
{
    [Inject] private IStringLocalizer<TextResource> Localizer { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<_Goal>(0);
        builder.AddComponentParameter(1, "Title", Localizer["result.goal"].Value);
        builder.AddComponentParameter(2, "MetricService", new WaterMassMetricService());
        builder.AddComponentParameter(3, "BodyMetricTypeId", (byte)BodyMetricType.WaterMass);
        builder.AddComponentParameter(4, "Url", "/water/goal");
        // Boxed as a nullable byte, the same form the weight goal page uses; the visceral fat goal
        // page leaves this parameter out.
        builder.AddComponentParameter(5, "SecondaryBodyMetricTypeId", (byte?)BodyMetricType.BodyWeight);
        builder.AddComponentParameter(6, "Key", "WaterGoal");
        builder.AddComponentParameter(7, "CompareLink", "/water/compare");
        builder.AddComponentParameter(8, "GoalLink", "/water/goal");
        builder.AddComponentParameter(9, "TrackLink", "/water/track");
        builder.AddComponentParameter(10, "IndexLink", "/water/index");
        builder.CloseComponent();
    }
}
