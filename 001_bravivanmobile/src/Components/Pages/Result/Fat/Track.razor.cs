/*
 * Serves the fat track route, with or without a year segment, by rendering the shared track
 * component. It passes the fat-mass metric type and service, the route's year and links to the
 * other fat pages.
 */
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using bravivan.shared.constant.enums;

namespace bravivan.mobile.Components.Pages.Result.Fat;

[Route("/fat/track/{year?}")]
public class Track : ComponentBase
{
    [Inject] IStringLocalizer<Resources.Resource.Text.TextResource> Localizer { get; set; }

    [Parameter]
    public string Year { get; set; } = string.Empty;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<_Track>(0);
        builder.AddComponentParameter(1, "Title", Localizer["result.track"].Value);
        // The enum is cast to byte so that the boxed value has the byte type the child's parameter
        // expects.
        builder.AddComponentParameter(2, "BodyMetricTypeId", (byte)BodyMetricType.FatMass);
        builder.AddComponentParameter(3, "Url", "/fat/track");
        // Year is bound from the optional route segment and forwarded as raw text, without
        // parsing.
        builder.AddComponentParameter(4, "Year", Year);
        builder.AddComponentParameter(5, "MetricService", new FatMassMetricService());
        builder.AddComponentParameter(6, "CompareLink", "/fat/compare");
        builder.AddComponentParameter(7, "GoalLink", "/fat/goal");
        builder.AddComponentParameter(8, "TrackLink", "/fat/track");
        builder.AddComponentParameter(9, "IndexLink", "/fat/index");
        // Each page passes its own key string; no two pages here share one.
        builder.AddComponentParameter(10, "Key", "FatTrack");
        builder.CloseComponent();
    }
}
