/*
 * Serves the /muscle/compare route with the same shared _WheelCompareIndex component used for
 * metabolic age. Here it gets a MuscleMassMetricService, the key "MuscleCompare" and the muscle
 * section's four links.
 */
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace bravivan.mobile.Components.Pages.Result.Muscle
{
    [Route("/muscle/compare")]
    public class Compare : ComponentBase
    {
        [Inject]
        IStringLocalizer<Resources.Resource.Text.TextResource> Localizer { get; set; }

        /// <summary>
        /// The page passes nothing but these literal values and keeps no state of its own. A new
        /// MuscleMassMetricService is built on every render, and CompareLink points back at this
        /// route.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<_WheelCompareIndex>(0);
            builder.AddComponentParameter(1, "Title", Localizer["result.compare"].Value);
            builder.AddComponentParameter(2, "MetricService", new MuscleMassMetricService());
            builder.AddComponentParameter(3, "Key", "MuscleCompare");
            builder.AddComponentParameter(4, "CompareLink", "/muscle/compare");
            builder.AddComponentParameter(5, "GoalLink", "/muscle/goal");
            builder.AddComponentParameter(6, "TrackLink", "/muscle/track");
            builder.AddComponentParameter(7, "IndexLink", "/muscle/index");
            builder.CloseComponent();
        }
    }
}
