/*
 * Shows bone mass results as a slider, with one slide for each model built from readings. On
 * initialization it fetches readings for the metric types of the injected bone mass metric
 * service, and that same service turns them into BoneModel items; until then only the header,
 * wrapper and footer render. Each slide shows mass, change and percentage values, three radio
 * options and the reading date. After every render the page invokes the JavaScript function
 * RenderHumanBody.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Microsoft.Extensions.Localization;
using bravivan.shared.metric;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.mobile.Components.Pages._Shared;
using bravivan.mobile.Components.Pages.Result._Shared;

namespace bravivan.mobile.Components.Pages.Result.Bone;

[Route("/bone/index")]
public class Index : ComponentBase
{
  [Inject] private IJSRuntime JS { get; set; } = default!;
  [Inject] private LoginState loginState { get; set; } = default!;
  [Inject] private IReadingService readingService { get; set; } = default!;
  [Inject] private IBoneMassMetricService metricService { get; set; } = default!;
  [Inject] private IStringLocalizer<TextResource> Localizer { get; set; } = default!;

  #region Members
  /// <summary>
  /// Null until OnInitializedAsync finishes; BuildRenderTree skips the slider and menu while it is
  /// null, and an empty list renders the containers with no slides.
  /// </summary>
  private List<BoneModel>? Model;
  #endregion Members

  #region Overrides
  protected override void BuildRenderTree(RenderTreeBuilder builder)
  {
    builder.OpenElement(0, "div");
    builder.AddAttribute(1, "class", "page-slide-in-from-right");
    builder.OpenComponent<_ResultPageHeader>(2);
    builder.AddComponentParameter(3, "Title", (string)Localizer["shared.bone"]);
    builder.AddComponentParameter(4, "InfoKey", "BoneIndex");
    builder.CloseComponent();

    if (Model != null)
    {
      builder.OpenElement(5, "section");
      builder.AddAttribute(6, "class", "dashboard-pages");
      builder.OpenElement(7, "div");
      builder.AddAttribute(8, "class", "dashboard-content center-content");
      builder.OpenElement(9, "div");
      builder.AddAttribute(10, "class", "human-container");
      builder.OpenElement(11, "div");
      builder.AddAttribute(12, "class", "body-slider comn-slide-arws");
      // One slide per model, in list order. For example, three models give slides whose radio
      // groups are named 0UnitType, 1UnitType and 2UnitType.
      for (var index = 0; index < Model.Count; index++)
      {
        RenderSlide(builder, index, Model[index]);
      }
      builder.CloseElement();
      builder.CloseElement();
      builder.CloseElement();

      // The menu gets compare, track and index links only; no GoalLink is passed for bone.
      builder.OpenComponent<_MetricMenu>(13);
      builder.AddComponentParameter(14, "CompareLink", "/bone/compare");
      builder.AddComponentParameter(15, "TrackLink", "/bone/track");
      builder.AddComponentParameter(16, "IndexLink", "/bone/index");
      builder.CloseComponent();
      builder.CloseElement();
    }
    builder.CloseElement();

    builder.OpenComponent<MenuFooter>(17);
    builder.CloseComponent();
  }

  protected override async Task OnInitializedAsync()
  {
    // Readings are fetched for the service's own MetricTypes and then converted by that same
    // service into the models.
    var readings = await readingService.GetByBodyMetricTypeIdsAsync(metricService.MetricTypes, 10);
    Model = metricService.GetIndexData<BoneModel>(readings);
  }

  protected override async Task OnAfterRenderAsync(bool firstRender)
  {
    // Runs after every render, including the first one, which may have no slides yet, since
    // firstRender is not checked.
    await JS.InvokeVoidAsync("RenderHumanBody");
  }
  #endregion Overrides

  #region Rendering
  /// <summary>
  /// Builds one slide: the body image, a title, three h3 values for mass, change and percentage,
  /// three unit radio options, and the reading date. index is used only to name the radio group.
  /// </summary>
  private void RenderSlide(RenderTreeBuilder builder, int index, BoneModel item)
  {
    builder.OpenElement(0, "div");
    builder.OpenElement(1, "div");
    builder.AddAttribute(2, "class", "body-container");
    builder.AddMarkupContent(3, "<div class=\"body-image\"><img src=\"/images/human/bone-mineral-mass-body.png\" alt></div>");

    builder.OpenElement(4, "div");
    builder.AddAttribute(5, "class", "body-details-container");
    builder.OpenElement(6, "div");
    builder.AddAttribute(7, "class", "body-title");
    builder.OpenElement(8, "p");
    builder.AddContent(9, (string)Localizer["result.total.bone.mass"]);
    builder.CloseElement();
    builder.OpenElement(10, "div");
    builder.AddAttribute(11, "class", "total-count");
    builder.OpenElement(12, "h3");
    builder.AddAttribute(13, "class", "kg-metric");
    builder.AddContent(14, item.BoneMassAsStr);
    builder.CloseElement();
    builder.OpenElement(15, "h3");
    builder.AddAttribute(16, "class", "change-metric");
    builder.AddContent(17, item.BoneMassChangeAsStr);
    builder.CloseElement();
    builder.OpenElement(18, "h3");
    builder.AddAttribute(19, "class", "percentage-metric");
    builder.AddContent(20, item.BonePercentageAsStr);
    // The percent sign is added as separate content, so a BonePercentageAsStr of 12.5 shows as
    // 12.5%.
    builder.AddContent(21, "%");
    builder.CloseElement();
    builder.CloseElement();
    builder.CloseElement();

    builder.OpenElement(22, "div");
    builder.AddAttribute(23, "class", "body-settings");
    // The option values kg, percentage and change match the class prefixes of the three h3 values
    // above. The first label's key comes from the metric service instead of a fixed key.
    RenderUnitOption(builder, index, (string)Localizer[metricService.InUnitNameLocalisation], "kg", "1");
    RenderUnitOption(builder, index, (string)Localizer["result.as.percentage"], "percentage", "2");
    RenderUnitOption(builder, index, (string)Localizer["result.what.changed"], "change", "3");
    builder.CloseElement();
    builder.CloseElement();
    builder.CloseElement();

    builder.OpenElement(24, "div");
    builder.AddAttribute(25, "class", "body-container-date");
    builder.OpenElement(26, "span");
    builder.AddAttribute(27, "class", "btn btn-primary");
    builder.AddContent(28, item.DateAsStr);
    builder.CloseElement();
    builder.CloseElement();
    builder.CloseElement();
  }

  /// <summary>
  /// Builds one labelled radio button; none of the options is marked checked here.
  /// </summary>
  private static void RenderUnitOption(RenderTreeBuilder builder, int index, string label, string value, string sync)
  {
    builder.OpenElement(0, "div");
    builder.AddAttribute(1, "class", "body-radio-text flex space-between vertical-center");
    builder.OpenElement(2, "p");
    builder.AddContent(3, label);
    builder.CloseElement();
    builder.OpenElement(4, "div");
    builder.AddAttribute(5, "class", "radio-con");
    builder.OpenElement(6, "label");
    builder.AddAttribute(7, "class", "radio-container");
    builder.OpenElement(8, "input");
    builder.AddAttribute(9, "type", "radio");
    // The name groups the three radios of one slide, so choosing one clears the others only within
    // that slide.
    builder.AddAttribute(10, "name", index.ToString() + "UnitType");
    builder.AddAttribute(11, "value", value);
    builder.AddAttribute(12, "data-sync", sync);
    builder.AddAttribute(13, "class", "radio-metric");
    builder.CloseElement();
    builder.AddMarkupContent(14, "<span class=\"checkmark\"></span>");
    builder.CloseElement();
    builder.CloseElement();
    builder.CloseElement();
  }
  #endregion Rendering
}
