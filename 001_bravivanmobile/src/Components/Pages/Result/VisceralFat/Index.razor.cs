/*
 * Serves /visceralFat/index by rendering only the shared _WheelIndex component. It passes a
 * localized visceral-fat title, a VisceralFatMetricService, the visceral-fat section's four links
 * and the key "VisceralFatIndex".
 */
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace bravivan.mobile.Components.Pages.Result.VisceralFat
{
    [Route("/visceralFat/index")]
    public class Index : ComponentBase
    {
        [Inject]
        IStringLocalizer<Resources.Resource.Text.TextResource> Localizer { get; set; }

        /// <summary>
        /// No data is loaded on this page; it only fixes the parameter values. A new metric service
        /// instance is created on each render.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<_WheelIndex>(0);
            builder.AddComponentParameter(1, "Title", Localizer["shared.visceral.fat"].Value);
            builder.AddComponentParameter(2, "MetricService", new VisceralFatMetricService());
            builder.AddComponentParameter(3, "CompareLink", "/visceralFat/compare");
            builder.AddComponentParameter(4, "GoalLink", "/visceralFat/goal");
            builder.AddComponentParameter(5, "TrackLink", "/visceralFat/track");
            builder.AddComponentParameter(6, "IndexLink", "/visceralFat/index");
            builder.AddComponentParameter(7, "Key", "VisceralFatIndex");
            builder.CloseComponent();
        }
    }

}
