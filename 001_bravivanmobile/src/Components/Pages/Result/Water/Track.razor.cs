/*
 * Maps the water track route, which has an optional year segment, to the shared track view. It
 * forwards that year along with a localized title, the water mass metric type id, a base URL, a
 * metric service, sibling links and a key.
 */
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using bravivan.shared.constant.enums;

namespace bravivan.mobile.Components.Pages.Result.Water;

[Route("/water/track/{year?}")]
public class Track : ComponentBase
{
    [Inject] private IStringLocalizer<TextResource> Localizer { get; set; } = null!;

    /// <summary>
    /// Filled by the router from the optional year segment and passed to the track view as is; this
    /// page neither parses nor checks it.
    /// </summary>
    [Parameter] public string Year { get; set; } = string.Empty;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<_Track>(0);
        builder.AddComponentParameter(1, "Title", Localizer["result.track"].Value);
        builder.AddComponentParameter(2, "BodyMetricTypeId", (byte)BodyMetricType.WaterMass);
        builder.AddComponentParameter(3, "Url", "/Water/track");
        builder.AddComponentParameter(4, "Year", Year);
        builder.AddComponentParameter(5, "MetricService", new WaterMassMetricService());
        builder.AddComponentParameter(6, "CompareLink", "/water/compare");
        builder.AddComponentParameter(7, "GoalLink", "/water/goal");
        builder.AddComponentParameter(8, "TrackLink", "/water/track");
        builder.AddComponentParameter(9, "IndexLink", "/water/index");
        builder.AddComponentParameter(10, "Key", "WaterTrack");
        builder.CloseComponent();
    }
}
