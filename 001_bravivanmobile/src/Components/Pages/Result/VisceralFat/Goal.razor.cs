/*
 * Maps the visceral fat goal route to the shared goal view, passing a localized title, a visceral
 * fat metric service, the metric type id, a key, the page's own URL and the four sibling links.
 */
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using bravivan.shared.constant.enums;

namespace bravivan.mobile.Components.Pages.Result.VisceralFat;

[Route("/VisceralFat/goal")]
public class Goal : ComponentBase
{
    [Inject] private IStringLocalizer<TextResource> Localizer { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<_Goal>(0);
        builder.AddComponentParameter(1, "Title", Localizer["result.goal"].Value);
        builder.AddComponentParameter(2, "MetricService", new VisceralFatMetricService());
        // The enum is cast so the boxed value is a byte. No secondary metric type id is passed on
        // this page, so the goal view keeps that parameter's default.
        builder.AddComponentParameter(3, "BodyMetricTypeId", (byte)BodyMetricType.VisceralFatRating);
        builder.AddComponentParameter(4, "Key", "VisceralFatGoal");
        builder.AddComponentParameter(5, "Url", "/visceralFat/goal");
        builder.AddComponentParameter(6, "CompareLink", "/visceralFat/compare");
        builder.AddComponentParameter(7, "GoalLink", "/visceralFat/goal");
        builder.AddComponentParameter(8, "TrackLink", "/visceralFat/track");
        builder.AddComponentParameter(9, "IndexLink", "/visceralFat/index");
        builder.CloseComponent();
    }
}
