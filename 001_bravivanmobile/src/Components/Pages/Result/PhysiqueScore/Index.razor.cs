/*
 * Renders the physique-score results page as slides, one per measurement. Each slide holds an
 * empty grid element, a pointer showing the rating, rows for rating name, fat percentage and
 * muscle score, a colour marker and the date. OnInitializedAsync loads readings for the metric
 * service's types and converts them into Measurements. BuildRenderTree outputs the slides once
 * that list exists, and OnAfterRenderAsync passes the same list to the page script
 * RenderPhysiqueScore after every render. Element ids carry each item's list index, tying the
 * markup to list position.
 */
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Collections.Generic;
using System.Threading.Tasks;
using bravivan.mobile.Components.Pages._Shared;
using bravivan.mobile.Resources.Resource.Text;
namespace bravivan.mobile.Components.Pages.Result.PhysiqueScore
{
    [Route("/physiquescore/index")]
    public class Index : ComponentBase
    {
        /// <summary>
        /// Added as a valueless attribute to every element this component writes, including the
        /// elements built without OpenScoped.
        /// </summary>
        private const string CssScope = "b-o8vej54pj2";

        [Inject]
        private IJSRuntime JS { get; set; }

        [Inject]
        private LoginState loginState { get; set; }

        [Inject]
        private IPhysiqueScoreMetricService metricService { get; set; }

        [Inject]
        private IReadingService readingService { get; set; }

        [Inject]
        private IStringLocalizer<TextResource> Localizer { get; set; }


        /// <summary>
        /// Stays null until loading ends, and only then are the slides built; an empty list leaves
        /// the four containers with no slides.
        /// </summary>
        private List<PhysiqueScoreModel> Measurements;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            OpenScoped(builder, 0, "div", "page-slide-in-from-right");
            builder.OpenComponent<_ResultPageHeader>(3);
            builder.AddComponentParameter(4, "Title", (string)Localizer["shared.physique.score"]);
            builder.AddComponentParameter(5, "InfoKey", "PhysiqueScoreIndex");
            builder.CloseComponent();

            if (Measurements != null)
            {
                OpenScoped(builder, 6, "section", "dashboard-pages");
                OpenScoped(builder, 9, "div", "dashboard-content center-content");
                OpenScoped(builder, 12, "div", "physique-score-container");
                OpenScoped(builder, 15, "div", "slim-graph-slider comn-slide-arws");

                // An index loop rather than foreach because the position feeds the element ids
                // below.
                for (int index = 0; index < Measurements.Count; index++)
                {
                    PhysiqueScoreModel measurement = Measurements[index];

                    // Each slide reuses sequences 18 to 93 on every pass, since sequence numbers
                    // mark code positions rather than items.
                    OpenScoped(builder, 18, "div", "slim-graph flex col vertical-center");

                    builder.OpenElement(21, "div");
                    // For the item at index 2 this gives physique-score-grid-2 and myscorePoint-2,
                    // so each slide's ids are distinct and match that item's position in the list
                    // sent to the script.
                    builder.AddAttribute(22, "id", "physique-score-grid-" + index.ToString());
                    builder.AddAttribute(23, "class", "physique-score-grid");
                    builder.AddAttribute(24, CssScope);
                    builder.CloseElement();
                    builder.AddMarkupContent(25, "\r\n                                ");

                    builder.OpenElement(26, "div");
                    builder.AddAttribute(27, "id", "myscorePoint-" + index.ToString());
                    // The trailing space is kept; with a ColourCss of "red" the class reads
                    // "myscore slim-pointer red ". The same ColourCss also colours the circle
                    // marker further down.
                    builder.AddAttribute(28, "class", "myscore slim-pointer " + measurement.ColourCss + " ");
                    builder.AddAttribute(29, CssScope);
                    // The pointer div, this counter and its span are closed in reverse order by
                    // the three closes after the rating text.
                    OpenScoped(builder, 30, "div", "goal-counter flex vertical-center horizontal-center");
                    builder.OpenElement(33, "span");
                    builder.AddAttribute(34, CssScope);
                    builder.AddContent(35, measurement.Rating);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(36, "\r\n\r\n                                ");

                    OpenScoped(builder, 37, "div", "physiques-result single physiques-record body-record data-record");
                    OpenScoped(builder, 40, "div", "individual-phys-result");
                    builder.OpenElement(43, "div");
                    builder.AddAttribute(44, "id", "PercentageSection");
                    builder.AddAttribute(45, "class", "body-list-text flex space-between vertical-center w100");
                    builder.AddAttribute(46, CssScope);
                    // Three label/value rows follow. Each row uses eleven sequence numbers: 50–52
                    // for the row div, 53–55 and 57–59 for the two paragraphs, and 56 for the
                    // whitespace, with 60 between rows.
                    OpenScoped(builder, 47, "div", "individual-result w80");

                    OpenScoped(builder, 50, "div", "flex space-between vertical-center");
                    AddScopedText(builder, 53, "p", Localizer["result.you"]);
                    builder.AddMarkupContent(56, "\r\n                                                    ");
                    // Unlike the fixed keys, this localisation key comes from the model, so the
                    // rating name text varies per measurement.
                    AddScopedText(builder, 57, "p", Localizer[measurement.RatingNameLocalisation]);
                    builder.CloseElement();
                    builder.AddMarkupContent(60, "\r\n                                                ");

                    OpenScoped(builder, 61, "div", "flex space-between vertical-center");
                    AddScopedText(builder, 64, "p", Localizer["result.your.fat"]);
                    builder.AddMarkupContent(67, "\r\n                                                    ");
                    AddScopedText(builder, 68, "p", measurement.FatPercentageAsStr);
                    builder.CloseElement();
                    builder.AddMarkupContent(71, "\r\n                                                ");

                    OpenScoped(builder, 72, "div", "flex space-between vertical-center");
                    AddScopedText(builder, 75, "p", Localizer["result.your.muscle"]);
                    builder.AddMarkupContent(78, "\r\n                                                    ");
                    AddScopedText(builder, 79, "p", measurement.MuscleScoreAsStr);
                    builder.CloseElement();

                    // Closes individual-result w80, so the marker span is added as its sibling.
                    builder.CloseElement();
                    builder.AddMarkupContent(82, "\r\n                                            ");
                    OpenScoped(builder, 83, "span", "circle " + measurement.ColourCss);
                    builder.CloseElement();
                    // These three closes end, in order, the PercentageSection div,
                    // individual-phys-result and the physiques-result block.
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(86, "\r\n\r\n                                ");

                    OpenScoped(builder, 87, "div", "date-btn slim-record-date");
                    OpenScoped(builder, 90, "span", "btn btn-primary");
                    builder.AddContent(93, measurement.DateAsStr);
                    builder.CloseElement();
                    builder.CloseElement();

                    // Ends this measurement's slide.
                    builder.CloseElement();
                }

                // Closes the slider, container, dashboard-content and section, innermost first.
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // Closes the outer page div opened at the top, which wraps the header and any slides;
            // the footer is its sibling.
            builder.CloseElement();
            builder.AddMarkupContent(94, "\r\n\r\n");
            builder.OpenComponent<MenuFooter>(95);
            builder.CloseComponent();
        }

        private static void OpenScoped(RenderTreeBuilder builder, int sequence, string elementName, string cssClass)
        {
            builder.OpenElement(sequence, elementName);
            builder.AddAttribute(sequence + 1, "class", cssClass);
            builder.AddAttribute(sequence + 2, CssScope);
        }

        private static void AddScopedText(RenderTreeBuilder builder, int sequence, string elementName, string text)
        {
            builder.OpenElement(sequence, elementName);
            builder.AddAttribute(sequence + 1, CssScope);
            builder.AddContent(sequence + 2, text);
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            // Uses GetMetricTypes() for the type ids, and the same service turns the readings into
            // models.
            var readings = await readingService.GetByBodyMetricTypeIdsAsync(metricService.GetMetricTypes(), 10);
            Measurements = metricService.GetIndexData<PhysiqueScoreModel>(readings);
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Runs after every render because firstRender is unused; on a render that happens
            // before loading completes, the list sent is null and no slides exist yet.
            await JS.InvokeVoidAsync("RenderPhysiqueScore", Measurements);
        }
    }
}
