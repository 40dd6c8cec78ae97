/*
 * Serves the fat-free index route by rendering the shared wheel index component under the
 * localized fat-free label. A new fat-free mass metric service backs it, and it links to the
 * compare, goal, track and index pages of the same metric.
 */
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace bravivan.mobile.Components.Pages.Result.FatFree;

[Route("/fatfree/index")]
public class Index : ComponentBase
{
    [Inject] IStringLocalizer<Resources.Resource.Text.TextResource> Localizer { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<_WheelIndex>(0);
        // Here the title key names the metric, whereas the sibling pages use a key that names the
        // view.
        builder.AddComponentParameter(1, "Title", Localizer["shared.fat.free"].Value);
        builder.AddComponentParameter(2, "MetricService", new FatFreeMassMetricService());
        builder.AddComponentParameter(3, "Key", "FatFreeIndex");
        builder.AddComponentParameter(4, "CompareLink", "/fatfree/compare");
        builder.AddComponentParameter(5, "GoalLink", "/fatfree/goal");
        builder.AddComponentParameter(6, "TrackLink", "/fatfree/track");
        builder.AddComponentParameter(7, "IndexLink", "/fatfree/index");
        builder.CloseComponent();
    }
}
