/*
 * Shows the Bravivan score page: readings from the reading service become score models through the
 * metric service, and each model is drawn as one slide in a slider. Each slide holds a gauge, the
 * change from before, the score date, and a block per sub-score with its label, latest value and
 * listed changes. Until OnInitializedAsync finishes, Measurements is null, so only the header, the
 * empty page wrapper and the footer are drawn. The gauge and fin elements carry their settings as
 * data-* attributes. Once there is at least one model, OnAfterRenderAsync calls the
 * RenderScoreGaugeMeters script after each render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using bravivan.mobile.Components.Pages._Shared;
using bravivan.mobile.Components.Pages.Result._Shared;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.shared.metric;

namespace bravivan.mobile.Components.Pages.Result.BravivanScore;

[Route("/bravivanscore/index")]
public class Index : ComponentBase
{
    /// <summary>
    /// Added as a bare attribute to each element this component emits, including inside the raw
    /// markup strings, so style rules scoped to the same attribute match them; _MetricDate's
    /// elements do not carry it.
    /// </summary>
    private const string CssScope = "b-9n4wpg5ggn";

    [Inject]
    private IJSRuntime JS { get; set; } = default!;

    /// <summary>
    /// Null until OnInitializedAsync assigns the service result; both the render tree and the
    /// after-render script test it before using it.
    /// </summary>
    private List<BravivanScoreModel>? Measurements;

    [Inject]
    private LoginState loginState { get; set; } = default!;

    [Inject]
    private IBravivanScoreMetricService metricService { get; set; } = default!;
    [Inject]
    private IReadingService readingService { get; set; } = default!;

    [Inject]
    private IStringLocalizer<TextResource> Localizer { get; set; } = default!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "page-slide-in-from-right");
        builder.AddAttribute(2, CssScope);

        builder.OpenComponent<_ResultPageHeader>(3);
        builder.AddComponentParameter(4, "Title", Localizer["shared.bravivan.score"].Value);
        builder.AddComponentParameter(5, "InfoKey", "BravivanScoreIndex");
        builder.CloseComponent();

        // Skipped while data is still loading; an empty list still renders the slider containers,
        // but with no slides in them.
        if (Measurements != null)
        {
            builder.OpenElement(6, "section");
            builder.AddAttribute(7, "class", "dashboard-pages");
            builder.AddAttribute(8, CssScope);

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "dashboard-content center-content");
            builder.AddAttribute(11, CssScope);

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "bravivan-score gauge-slick-slider-container fix-gauge-width");
            builder.AddAttribute(14, CssScope);

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "gauge-slider comn-slide-arws");
            builder.AddAttribute(17, CssScope);

            // One slide per model, in list order, all inside the gauge-slider container.
            for (int measurementIndex = 0; measurementIndex < Measurements.Count(); measurementIndex++)
            {
                var measurement = Measurements[measurementIndex];

                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "dashboard-gauge flex col vertical-center");
                builder.AddAttribute(20, CssScope);

                builder.OpenElement(21, "div");
                builder.AddAttribute(22, "class", "gauge-component metric-wheel-container");
                builder.AddAttribute(23, CssScope);

                // Raw markup is not built by the render tree, so the scope attribute is written
                // into the string by interpolation instead of AddAttribute.
                builder.AddMarkupContent(24, $"<div class=\"gauge-background\" {CssScope}><img src=\"/images/gauge-bg-img.svg\" alt {CssScope}></div>");

                builder.OpenElement(25, "div");
                builder.AddAttribute(26, "class", "metric-fins");
                builder.AddAttribute(27, "data-custom", "false");
                builder.AddAttribute(28, "data-count", "75");
                // The colours are joined with commas, so a ColourList of red, amber and green
                // becomes "red,amber,green"; data-count is always the text 75, whatever the list
                // length.
                builder.AddAttribute(29, "data-colour", string.Join(",", measurement.WheelProperty.ColourList));
                builder.AddAttribute(30, CssScope);
                builder.CloseElement();

                builder.OpenElement(32, "div");
                builder.AddAttribute(33, "class", "GaugeMeter");
                // The score is both the used amount and the label; with data-total 1000 and
                // data-append "/1000", a TotalScoreAsStr of "640" reads as 640/1000. The "null"
                // values below are attribute text, not C# null.
                builder.AddAttribute(34, "data-used", measurement.TotalScoreAsStr);
                builder.AddAttribute(35, "data-total", "1000");
                builder.AddAttribute(36, "data-text", measurement.TotalScoreAsStr);
                builder.AddAttribute(37, "data-color", measurement.WheelProperty.ValueColour);
                builder.AddAttribute(38, "data-text_size", "0.22");
                builder.AddAttribute(39, "data-prepend", "null");
                builder.AddAttribute(40, "data-append", "/1000");
                builder.AddAttribute(41, "data-size", "230");
                builder.AddAttribute(42, "data-width", "10");
                builder.AddAttribute(43, "data-style", "Custom");
                builder.AddAttribute(44, "data-back", "null");
                builder.AddAttribute(45, "data-animate_gauge_colors", "false");
                builder.AddAttribute(46, "data-animate_text_colors", "false");
                builder.AddAttribute(47, "data-stripe", "null");
                builder.AddAttribute(48, "data-label_color", "inherit");
                builder.AddAttribute(49, CssScope);
                builder.CloseElement();

                builder.OpenElement(51, "div");
                // ChangeStyle is appended to the class list, so it selects how the change text is
                // styled.
                builder.AddAttribute(52, "class", "change " + measurement.ChangeStyle);
                builder.AddAttribute(53, CssScope);
                builder.AddContent(54, measurement.ChangeAsStr);
                builder.CloseElement();

                builder.OpenComponent<_MetricDate>(56);
                builder.AddComponentParameter(57, "Date", measurement.ScoreDateAsStr);
                builder.CloseComponent();

                // One record block per sub-score of the model; itemCount is read once and bounds
                // both the change loop and the rows read from Changes.
                for (int scoreIndex = 0; scoreIndex < measurement.Scores.Count; scoreIndex++)
                {
                    var score = measurement.Scores[scoreIndex];
                    var itemCount = score.MetricItems.Count();

                    builder.OpenElement(58, "div");
                    builder.AddAttribute(59, "class", "body-record data-record " + score.ClassName);
                    // 55 is a free literal; the attributes keep this order on every render.
                    builder.AddAttribute(55, "title", score.Score.ToString());
                    builder.AddAttribute(60, CssScope);

                    builder.OpenElement(61, "div");
                    builder.AddAttribute(62, "class", "record-list flex space-between vertical-center");
                    builder.AddAttribute(63, CssScope);
                    builder.OpenElement(64, "p");
                    builder.AddAttribute(65, CssScope);
                    // MetricLabelLocalisation is used as a resource key, so the label follows the
                    // current culture.
                    builder.AddContent(66, Localizer[score.MetricLabelLocalisation].Value);
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.OpenElement(68, "div");
                    builder.AddAttribute(69, "class", "record-list flex space-between vertical-center");
                    builder.AddAttribute(70, CssScope);

                    builder.OpenElement(71, "p");
                    builder.AddAttribute(72, "class", "tooltip");
                    builder.AddAttribute(73, CssScope);
                    builder.AddContent(74, score.LastValueAsStr);
                    builder.CloseElement();

                    builder.AddMarkupContent(75, "&nbsp;&nbsp;");

                    builder.OpenElement(76, "p");
                    builder.AddAttribute(77, "class", "flex vertical-center horizontal-center");
                    builder.AddAttribute(78, CssScope);

                    // Changes is read as a two-column grid, with column 0 as the span text and
                    // column 1 as its class, so it needs at least itemCount rows.
                    for (int itemIndex = 0; itemIndex < itemCount; itemIndex++)
                    {
                        builder.OpenElement(79, "span");
                        builder.AddAttribute(80, "class", score.Changes[itemIndex, 1]);
                        builder.AddAttribute(81, CssScope);
                        builder.AddContent(82, score.Changes[itemIndex, 0]);
                        builder.CloseElement();

                        // A slash follows an item only when another item comes after it and its
                        // own text is not empty; the items "+1.2" and "-0.4" give +1.2/-0.4.
                        if (itemCount > itemIndex + 1 && score.Changes[itemIndex, 0] != "")
                            builder.AddMarkupContent(83, "/");
                    }

                    // The unit symbol appears only when there is an item and the first change text
                    // is not empty; Any() is tested first, so Changes is not indexed for an empty
                    // item list.
                    if (score.MetricItems.Any() && score.Changes[0, 0] != "")
                        builder.AddContent(84, score.UnitSymbol);

                    builder.AddMarkupContent(85, $"<span {CssScope}><br {CssScope}></span>");

                    // Closes the inner p, the second record-list div and the body-record div, in
                    // that order.
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }

                // Closes gauge-component and then the dashboard-gauge slide.
                builder.CloseElement();
                builder.CloseElement();
            }

            // Unwinds the slider, slick container, dashboard-content and section opened above the
            // loop; the count must match those four OpenElement calls inside the null check.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // Closes the page wrapper, which is open in both branches, so the footer sits outside it.
        builder.CloseElement();

        builder.OpenComponent<MenuFooter>(87);
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {            
        // Requests 10 readings; how many score entries come back depends on GetBravivanScore.
        var readings = await readingService.GetAsync(10);
        // Assigning after the await triggers another render, now with data; the render before it
        // happened with Measurements still null.
        Measurements = metricService.GetBravivanScore(readings);                              
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Runs after every render, not just the first, whenever there is at least one model; with
        // null or empty data the script is not called.
        if (Measurements?.Any() == true)
            await JS.InvokeVoidAsync("RenderScoreGaugeMeters");
    }

}
