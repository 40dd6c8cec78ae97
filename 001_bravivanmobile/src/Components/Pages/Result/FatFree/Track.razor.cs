/*
 * Serves the fat-free track route, with an optional year segment, by rendering the shared track
 * component for fat-free mass. It forwards the route's year, a new metric service, a page key and
 * links to the other fat-free pages.
 */
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using bravivan.shared.constant.enums;

namespace bravivan.mobile.Components.Pages.Result.FatFree;

[Route("/fatfree/track/{year?}")]
public class Track : ComponentBase
{
    [Inject] IStringLocalizer<Resources.Resource.Text.TextResource> Localizer { get; set; }

    [Parameter]
    public string Year { get; set; } = string.Empty;

    /// <summary>
    /// Navigating between years on this route sets the parameters again and re-renders the page, so
    /// the child receives the current Year each time.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers 0 to 10 are constants; any new parameter needs its own fixed number.
        builder.OpenComponent<_Track>(0);
        builder.AddComponentParameter(1, "Title", Localizer["result.track"].Value);
        builder.AddComponentParameter(2, "BodyMetricTypeId", (byte)BodyMetricType.FatFreeMass);
        builder.AddComponentParameter(3, "Url", "/fatfree/track");
        builder.AddComponentParameter(4, "Year", Year);
        builder.AddComponentParameter(5, "MetricService", new FatFreeMassMetricService());
        builder.AddComponentParameter(6, "CompareLink", "/fatfree/compare");
        builder.AddComponentParameter(7, "GoalLink", "/fatfree/goal");
        builder.AddComponentParameter(8, "TrackLink", "/fatfree/track");
        builder.AddComponentParameter(9, "IndexLink", "/fatfree/index");
        builder.AddComponentParameter(10, "Key", "FatFreeTrack");
        builder.CloseComponent();
    }
}
