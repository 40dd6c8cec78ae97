/*
 * Binds /bone/track, with an optional year segment, to the shared _Track component for the
 * BoneMass metric type. It passes a localized title, a new BoneMassMetricService, the bone routes
 * and a key.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using bravivan.shared.metric;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.mobile.Components.Pages.Result._Shared;
using Microsoft.Extensions.Localization;
using bravivan.shared.constant.enums;

namespace bravivan.mobile.Components.Pages.Result.Bone;

[Route("/bone/track/{year?}")]
public class Track : ComponentBase
{
  [Inject] private IStringLocalizer<TextResource> Localizer { get; set; } = default!;
  [Parameter] public string Year { get; set; } = string.Empty;

  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    builder.OpenComponent<_Track>(0);
    builder.AddComponentParameter(1, "Title", (string)Localizer["result.track"]);
    builder.AddComponentParameter(2, "BodyMetricTypeId", (byte)BodyMetricType.BoneMass);
    builder.AddComponentParameter(3, "Url", "/bone/track");
    builder.AddComponentParameter(4, "Year", Year);
    // Built directly here, while the bone index page gets its bone mass metric service by
    // injection.
    builder.AddComponentParameter(5, "MetricService", new BoneMassMetricService());
    // Unlike the BMI and BMR track pages, no GoalLink is passed.
    builder.AddComponentParameter(6, "CompareLink", "/bone/compare");
    builder.AddComponentParameter(7, "TrackLink", "/bone/track");
    builder.AddComponentParameter(8, "IndexLink", "/bone/index");
    builder.AddComponentParameter(9, "Key", "BoneTrack");
    builder.CloseComponent();
  }
}
