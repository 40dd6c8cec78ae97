/*
 * Binds /bmi/goal to the shared _Goal component and sets it up for body mass index. It passes a
 * localized title, a new BMI metric service, the BodyMassIndex metric type as a byte, this page's
 * URL, the four BMI routes and a key.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using bravivan.shared.metric;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.mobile.Components.Pages.Result._Shared;
using Microsoft.Extensions.Localization;
using bravivan.shared.constant.enums;

namespace bravivan.mobile.Components.Pages.Result.BMI;

[Route("/bmi/goal")]
public class Goal : ComponentBase
{
  [Inject] private IStringLocalizer<TextResource> Localizer { get; set; } = default!;

  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    builder.OpenComponent<_Goal>(0);
    builder.AddComponentParameter(1, "Title", (string)Localizer["result.goal"]);
    builder.AddComponentParameter(2, "MetricService", new BMIMetricService());
    builder.AddComponentParameter(3, "BodyMetricTypeId", (byte)BodyMetricType.BodyMassIndex);
    // Url and GoalLink both hold this page's own route, and the key BMIGoal keeps it apart from
    // the BMR goal page.
    builder.AddComponentParameter(4, "Url", "/bmi/goal");
    builder.AddComponentParameter(5, "CompareLink", "/bmi/compare");
    builder.AddComponentParameter(6, "GoalLink", "/bmi/goal");
    builder.AddComponentParameter(7, "TrackLink", "/bmi/track");
    builder.AddComponentParameter(8, "IndexLink", "/bmi/index");
    builder.AddComponentParameter(9, "Key", "BMIGoal");
    builder.CloseComponent();
  }
}
