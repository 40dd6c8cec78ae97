/*
 * Serves the fat-free compare route by rendering the shared wheel-compare component with a
 * localized title and a fat-free mass metric service. It also passes a page key and links to the
 * fat-free compare, goal, track and index pages.
 */
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace bravivan.mobile.Components.Pages.Result.FatFree;

[Route("/fatfree/compare")]
public class Compare : ComponentBase
{
    [Inject] IStringLocalizer<Resources.Resource.Text.TextResource> Localizer { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<_WheelCompareIndex>(0);
        builder.AddComponentParameter(1, "Title", Localizer["result.compare"].Value);
        // A new service instance is built on each render pass.
        builder.AddComponentParameter(2, "MetricService", new FatFreeMassMetricService());
        builder.AddComponentParameter(3, "Key", "FatFreeCompare");
        // CompareLink points back to this page's own route.
        builder.AddComponentParameter(4, "CompareLink", "/fatfree/compare");
        builder.AddComponentParameter(5, "GoalLink", "/fatfree/goal");
        builder.AddComponentParameter(6, "TrackLink", "/fatfree/track");
        builder.AddComponentParameter(7, "IndexLink", "/fatfree/index");
        builder.CloseComponent();
    }
}
