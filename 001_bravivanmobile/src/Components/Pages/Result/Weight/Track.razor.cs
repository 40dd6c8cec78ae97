/*
 * Maps the weight track route, which has an optional year segment, to the shared track view. It
 * forwards that year along with a localized title, the body weight metric type id, a base URL, a
 * weight metric service, sibling links and a key.
 */
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using bravivan.shared.constant.enums;

namespace bravivan.mobile.Components.Pages.Result.Weight;

[Route("/weight/track/{year?}")]
public class Track : ComponentBase
{
    [Inject] private IStringLocalizer<TextResource> Localizer { get; set; } = null!;

    /// <summary>
    /// Set by the router from the optional year segment and handed to the track view unchanged;
    /// nothing here parses or validates it.
    /// </summary>
    [Parameter] public string Year { get; set; } = string.Empty;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<_Track>(0);
        builder.AddComponentParameter(1, "Title", Localizer["result.track"].Value);
        builder.AddComponentParameter(2, "BodyMetricTypeId", (byte)BodyMetricType.BodyWeight);
        builder.AddComponentParameter(3, "Url", "/Weight/track");
        builder.AddComponentParameter(4, "Year", Year);
        builder.AddComponentParameter(5, "MetricService", new WeightMetricService());
        builder.AddComponentParameter(6, "CompareLink", "/weight/compare");
        builder.AddComponentParameter(7, "GoalLink", "/weight/goal");
        builder.AddComponentParameter(8, "TrackLink", "/weight/track");
        builder.AddComponentParameter(9, "Key", "WeightTrack");
        builder.AddComponentParameter(10, "IndexLink", "/weight/index");
        builder.CloseComponent();
    }
}
