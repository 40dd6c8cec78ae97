/*
 * Maps the visceral fat compare route to the shared wheel comparison view, handing it a localized
 * title, a visceral fat metric service, a key and the four sibling page links.
 */
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace bravivan.mobile.Components.Pages.Result.VisceralFat;

[Route("/visceralFat/compare")]
public class Compare : ComponentBase
{
    [Inject] private IStringLocalizer<TextResource> Localizer { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Each value is a named parameter; Blazor throws if a name matches no parameter property
        // on the child, so these strings must track that component.
        builder.OpenComponent<_WheelCompareIndex>(0);
        builder.AddComponentParameter(1, "Title", Localizer["result.compare"].Value);
        // A new service instance is built on every render pass instead of being injected.
        builder.AddComponentParameter(2, "MetricService", new VisceralFatMetricService());
        builder.AddComponentParameter(3, "Key", "VisceralFatCompare");
        builder.AddComponentParameter(4, "CompareLink", "/visceralFat/compare");
        builder.AddComponentParameter(5, "GoalLink", "/visceralFat/goal");
        builder.AddComponentParameter(6, "TrackLink", "/visceralFat/track");
        builder.AddComponentParameter(7, "IndexLink", "/visceralFat/index");
        builder.CloseComponent();
    }
}
