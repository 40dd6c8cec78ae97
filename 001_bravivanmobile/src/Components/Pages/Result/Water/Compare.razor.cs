/*
 * Maps the water compare route to the shared wheel comparison view, supplying a localized title, a
 * water mass metric service, the sibling links and a key.
 */
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace bravivan.mobile.Components.Pages.Result.Water;

[Route("/water/compare")]
public class Compare : ComponentBase
{
    [Inject] private IStringLocalizer<TextResource> Localizer { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<_WheelCompareIndex>(0);
        builder.AddComponentParameter(1, "Title", Localizer["result.compare"].Value);
        builder.AddComponentParameter(2, "MetricService", new WaterMassMetricService());
        // Parameters are matched by name, not by position, so listing the links before the key
        // here works the same as on the other compare pages.
        builder.AddComponentParameter(3, "CompareLink", "/water/compare");
        builder.AddComponentParameter(4, "GoalLink", "/water/goal");
        builder.AddComponentParameter(5, "TrackLink", "/water/track");
        builder.AddComponentParameter(6, "IndexLink", "/water/index");
        builder.AddComponentParameter(7, "Key", "WaterCompare");
        builder.CloseComponent();
    }
}
