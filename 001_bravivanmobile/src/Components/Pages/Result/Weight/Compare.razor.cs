/*
 * Maps the weight compare route to the shared wheel comparison view, passing a localized title, a
 * weight metric service, a key and the four sibling page links.
 */
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace bravivan.mobile.Components.Pages.Result.Weight;

[Route("/weight/compare")]
public class Compare : ComponentBase
{
    [Inject] private IStringLocalizer<TextResource> Localizer { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed literals, as Blazor's diffing expects for each source
        // position.
        builder.OpenComponent<_WheelCompareIndex>(0);
        builder.AddComponentParameter(1, "Title", Localizer["result.compare"].Value);
        // A fresh weight metric service is constructed on every render pass rather than injected.
        builder.AddComponentParameter(2, "MetricService", new WeightMetricService());
        builder.AddComponentParameter(3, "Key", "WeightCompare");
        builder.AddComponentParameter(4, "CompareLink", "/weight/compare");
        builder.AddComponentParameter(5, "GoalLink", "/weight/goal");
        builder.AddComponentParameter(6, "TrackLink", "/weight/track");
        builder.AddComponentParameter(7, "IndexLink", "/weight/index");
        builder.CloseComponent();
    }
}
