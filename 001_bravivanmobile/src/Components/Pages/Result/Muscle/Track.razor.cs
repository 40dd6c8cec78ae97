/*
 * Serves /muscle/track with an optional year route segment by rendering the shared _Track
 * component for muscle mass. It passes the year through along with a localized title, the muscle
 * mass type id, the base URL, a MuscleMassMetricService, the muscle section's links and the key
 * "MuscleTrack".
 */
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using bravivan.shared.constant.enums;

namespace bravivan.mobile.Components.Pages.Result.Muscle
{
    [Route("/muscle/track/{year?}")]
    public class Track : ComponentBase
    {
        [Inject]
        IStringLocalizer<Resources.Resource.Text.TextResource> Localizer { get; set; }

        /// <summary>
        /// Filled from the optional {year?} segment and forwarded to _Track as text; it is not
        /// parsed or checked here.
        /// </summary>
        [Parameter]
        public string Year { get; set; } = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<_Track>(0);
            builder.AddComponentParameter(1, "Title", Localizer["result.track"].Value);
            builder.AddComponentParameter(2, "BodyMetricTypeId", (byte)BodyMetricType.MuscleMass);
            // The base path is given without the year segment, while Year travels separately as
            // its own parameter.
            builder.AddComponentParameter(3, "Url", "/muscle/track");
            builder.AddComponentParameter(4, "Year", Year);
            builder.AddComponentParameter(5, "MetricService", new MuscleMassMetricService());
            builder.AddComponentParameter(6, "CompareLink", "/muscle/compare");
            builder.AddComponentParameter(7, "GoalLink", "/muscle/goal");
            builder.AddComponentParameter(8, "TrackLink", "/muscle/track");
            builder.AddComponentParameter(9, "IndexLink", "/muscle/index");
            builder.AddComponentParameter(10, "Key", "MuscleTrack");
            builder.CloseComponent();
        }
    }
}
