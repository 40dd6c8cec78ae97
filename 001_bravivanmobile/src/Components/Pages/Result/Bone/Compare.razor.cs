/*
 * Serves the bone compare route by rendering the shared wheel-compare component, passing it a
 * localized title, a new bone-mass metric service, a page key and links to the other bone pages.
 */
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace bravivan.mobile.Components.Pages.Result.Bone;

[Route("/bone/compare")]
public class Compare : ComponentBase
{
    [Inject] IStringLocalizer<Resources.Resource.Text.TextResource> Localizer { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The sequence numbers are fixed constants the renderer uses to match frames between
        // renders, so each call keeps its own number.
        builder.OpenComponent<_WheelCompareIndex>(0);
        builder.AddComponentParameter(1, "Title", Localizer["result.compare"].Value);
        builder.AddComponentParameter(2, "MetricService", new BoneMassMetricService());
        builder.AddComponentParameter(3, "Key", "BoneCompare");
        builder.AddComponentParameter(4, "CompareLink", "/bone/compare");
        builder.AddComponentParameter(5, "TrackLink", "/bone/track");
        builder.AddComponentParameter(6, "IndexLink", "/bone/index");
        builder.CloseComponent();
    }
}
