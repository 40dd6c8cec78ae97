/*
 * Serves the /metabolicAge/compare route by rendering only the shared _WheelCompareIndex
 * component. It hands that component a localized title, a MetabolicAgeMetricService, the key
 * "MetabolicAgeCompare" and the four metabolic-age page links, one of which is this page's own
 * route.
 */
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace bravivan.mobile.Components.Pages.Result.MetabolicAge
{
    [Route("/metabolicAge/compare")]
    public class Compare : ComponentBase
    {
        [Inject]
        IStringLocalizer<Resources.Resource.Text.TextResource> Localizer { get; set; }

        /// <summary>
        /// Each render creates a fresh MetabolicAgeMetricService instance. The sequence numbers 0
        /// to 7 are fixed literals, so the diff can match each parameter from one render to the
        /// next.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<_WheelCompareIndex>(0);
            builder.AddComponentParameter(1, "Title", Localizer["result.compare"].Value);
            builder.AddComponentParameter(2, "MetricService", new MetabolicAgeMetricService());
            builder.AddComponentParameter(3, "Key", "MetabolicAgeCompare");
            builder.AddComponentParameter(4, "CompareLink", "/metabolicAge/compare");
            builder.AddComponentParameter(5, "GoalLink", "/metabolicAge/goal");
            builder.AddComponentParameter(6, "TrackLink", "/metabolicAge/track");
            builder.AddComponentParameter(7, "IndexLink", "/metabolicAge/index");
            builder.CloseComponent();
        }
    }
}
