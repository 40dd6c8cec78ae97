/*
 * Maps the weight index route to the shared wheel index view, giving it the localized weight
 * title, a weight metric service, a key and the four sibling links. Unlike the water index, it
 * loads no readings itself.
 */
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace bravivan.mobile.Components.Pages.Result.Weight;

[Route("/weight/index")]
public class Index : ComponentBase
{
    [Inject] private IStringLocalizer<TextResource> Localizer { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<_WheelIndex>(0);
        builder.AddComponentParameter(1, "Title", Localizer["shared.weight"].Value);
        // Built anew on each render, like the metric services on the other weight pages.
        builder.AddComponentParameter(2, "MetricService", new WeightMetricService());
        builder.AddComponentParameter(3, "Key", "WeightIndex");
        builder.AddComponentParameter(4, "CompareLink", "/weight/compare");
        builder.AddComponentParameter(5, "GoalLink", "/weight/goal");
        builder.AddComponentParameter(6, "TrackLink", "/weight/track");
        builder.AddComponentParameter(7, "IndexLink", "/weight/index");
        builder.CloseComponent();
    }
}
