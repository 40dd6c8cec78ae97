/*
 * Serves the fat-free goal route by rendering the shared goal component for fat-free mass, with
 * body weight as a secondary metric type. It also passes a goal URL, a page key and links to the
 * other fat-free pages.
 */
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using bravivan.shared.constant.enums;

namespace bravivan.mobile.Components.Pages.Result.FatFree;

[Route("/fatfree/goal")]
public class Goal : ComponentBase
{
    [Inject] IStringLocalizer<Resources.Resource.Text.TextResource> Localizer { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<_Goal>(0);
        // The title is looked up by key on each render, so it follows the current UI culture.
        builder.AddComponentParameter(1, "Title", Localizer["result.goal"].Value);
        builder.AddComponentParameter(2, "MetricService", new FatFreeMassMetricService());
        builder.AddComponentParameter(3, "BodyMetricTypeId", (byte)BodyMetricType.FatFreeMass);
        builder.AddComponentParameter(4, "Url", "/fatFree/goal");
        // The cast to nullable byte gives the value the optional type this parameter takes; here
        // it carries the body-weight type id.
        builder.AddComponentParameter(5, "SecondaryBodyMetricTypeId", (byte?)BodyMetricType.BodyWeight);
        builder.AddComponentParameter(6, "Key", "FatFreeGoal");
        builder.AddComponentParameter(7, "CompareLink", "/fatfree/compare");
        builder.AddComponentParameter(8, "GoalLink", "/fatfree/goal");
        builder.AddComponentParameter(9, "TrackLink", "/fatfree/track");
        builder.AddComponentParameter(10, "IndexLink", "/fatfree/index");
        builder.CloseComponent();
    }
}
