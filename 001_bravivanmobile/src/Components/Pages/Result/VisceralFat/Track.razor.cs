/*
 * Serves /visceralFat/track with an optional year segment by rendering the shared _Track component
 * for the visceral fat rating type. It passes the year through with a localized title, a base URL,
 * a VisceralFatMetricService, the section's four links and the key "VisceralFatTrack".
 */
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using bravivan.shared.constant.enums;

namespace bravivan.mobile.Components.Pages.Result.VisceralFat
{
    [Route("/visceralFat/track/{year?}")]
    public class Track : ComponentBase
    {
        [Inject]
        IStringLocalizer<Resources.Resource.Text.TextResource> Localizer { get; set; }

        /// <summary>
        /// Bound from the optional {year?} route segment and forwarded to _Track as text, without
        /// parsing here.
        /// </summary>
        [Parameter]
        public string Year { get; set; } = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<_Track>(0);
            builder.AddComponentParameter(1, "Title", Localizer["result.track"].Value);
            // The enum is cast to byte before being boxed as a parameter value, so _Track receives
            // the metric as a byte id. That id is separate from the metric service passed further
            // down.
            builder.AddComponentParameter(2, "BodyMetricTypeId", (byte)BodyMetricType.VisceralFatRating);
            builder.AddComponentParameter(3, "Url", "/VisceralFat/track");
            builder.AddComponentParameter(4, "Year", Year);
            builder.AddComponentParameter(5, "MetricService", new VisceralFatMetricService());
            builder.AddComponentParameter(6, "CompareLink", "/visceralFat/compare");
            builder.AddComponentParameter(7, "GoalLink", "/visceralFat/goal");
            builder.AddComponentParameter(8, "TrackLink", "/visceralFat/track");
            builder.AddComponentParameter(9, "IndexLink", "/visceralFat/index");
            builder.AddComponentParameter(10, "Key", "VisceralFatTrack");
            builder.CloseComponent();
        }
    }
}
