/*
 * Binds /bmi/track, with an optional year segment, to the shared _Track component for body mass
 * index. It passes a localized title, the metric type as a byte, a new metric service, the four
 * BMI routes and a key.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using bravivan.shared.metric;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.mobile.Components.Pages.Result._Shared;
using Microsoft.Extensions.Localization;
using bravivan.shared.constant.enums;

namespace bravivan.mobile.Components.Pages.Result.BMI;

[Route("/bmi/track/{year?}")]
public class Track : ComponentBase
{
  [Inject] private IStringLocalizer<TextResource> Localizer { get; set; } = default!;
  /// <summary>
  /// Filled from the optional {year?} route segment, which is matched by name; the text goes on to
  /// _Track without being parsed here.
  /// </summary>
  [Parameter] public string Year { get; set; } = string.Empty;

  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    builder.OpenComponent<_Track>(0);
    builder.AddComponentParameter(1, "Title", (string)Localizer["result.track"]);
    builder.AddComponentParameter(2, "BodyMetricTypeId", (byte)BodyMetricType.BodyMassIndex);
    // Url is the base route without the year segment, while Year carries that segment separately.
    builder.AddComponentParameter(3, "Url", "/bmi/track");
    builder.AddComponentParameter(4, "Year", Year);
    // A fresh BMIMetricService is built on each render.
    builder.AddComponentParameter(5, "MetricService", new BMIMetricService());
    builder.AddComponentParameter(6, "CompareLink", "/bmi/compare");
    builder.AddComponentParameter(7, "GoalLink", "/bmi/goal");
    builder.AddComponentParameter(8, "TrackLink", "/bmi/track");
    builder.AddComponentParameter(9, "IndexLink", "/bmi/index");
    builder.AddComponentParameter(10, "Key", "BMITrack");
    builder.CloseComponent();
  }
}
