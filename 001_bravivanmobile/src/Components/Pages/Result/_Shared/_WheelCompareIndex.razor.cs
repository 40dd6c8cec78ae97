/*
 * Renders a comparison page with the user's latest reading and an average for one body metric,
 * each on a gauge, plus an age slider, a metric menu and a footer. On initialization it loads the
 * latest reading for the metric service's compare types and builds Model from it; the gauges,
 * slider and hidden age input render only while Model is non-null. After the first render that has
 * a model, a script call draws the latest gauge. When the hidden CurrentAge input raises a change,
 * averages for that age are fetched and passed to script to redraw the average gauge, or an alert
 * is shown.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq;
using System.Threading.Tasks;
using bravivan.shared.metric;
using Microsoft.JSInterop;
using bravivan.mobile.Components.Pages._Shared;
using Microsoft.Extensions.Localization;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.shared.constant.enums;
using bravivan.mobile.data;

namespace bravivan.mobile.Components.Pages.Result._Shared;

public class _WheelCompareIndex : ComponentBase
{
    /// <summary>
    /// Added as a valueless attribute to each element, and written into the raw br markup, so the
    /// component's scoped CSS rules match this hand-built tree.
    /// </summary>
    private const string ScopeAttribute = "b-3oj1quponi";
    private const string LogOutLink = "/account/logout";
    /// <summary>
    /// These two codes pick the logout and no-internet branches in OnAgeChange; any other failed
    /// status gets the generic error alert.
    /// </summary>
    private const int StatusUnauthenticated = (int)ApiInternalStatusCode.Unauthenticated;
    private const int StatusNoInternetConnectivity = (int)ApiInternalStatusCode.NoInternet;

    [Parameter]
    public string? Title { get; set; }

    [Parameter]
    public IBaseMetricService MetricService { get; set; }

    [Parameter]
    public string? IndexLink { get; set; }
    [Parameter]
    public string? CompareLink { get; set; }
    [Parameter]
    public string? GoalLink { get; set; }
    [Parameter]
    public string? TrackLink { get; set; }

    [Parameter]
    public string? Key { get; set; }

    [Inject]
    private NavigationManager navigationManager { get; set; } = default!;

    [Inject] private LoginState loginState { get; set; } = default!;
    [Inject] private IMeasurementAverageService averageService { get; set; } = default!;
    [Inject] IJSRuntime JS { get; set; } = default!;
    [Inject] IReadingService readingService { get; set; } = default!;
    [Inject] IStringLocalizer<TextResource> Localizer { get; set; } = default!;

    private CompareViewModel? Model { get; set; }
    /// <summary>
    /// Guards the one-time RenderCompare call in OnAfterRenderAsync.
    /// </summary>
    private bool compareRendered;

    /// <summary>
    /// Sequence numbers are fixed per call site so the diff can match frames between renders. Model
    /// is still null while OnInitializedAsync awaits, so the first render shows only the header,
    /// menu and footer.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "page-slide-in-from-right");
        builder.AddAttribute(2, ScopeAttribute);

        builder.OpenComponent<_ResultPageHeader>(3);
        builder.AddComponentParameter(4, "Title", Title);
        builder.AddComponentParameter(5, "InfoKey", Key);
        builder.CloseComponent();

        builder.OpenElement(6, "section");
        builder.AddAttribute(7, "class", "dashboard-pages");
        builder.AddAttribute(8, ScopeAttribute);

        if (Model != null)
        {
            // Each gauge gets its own set of ids, so the two _WheelCompare instances do not share
            // element ids.
            builder.AddContent(9, RenderGauge(Localizer["result.you"].Value, "LatestGaugeMeter", "LatestMetricFins", "LatestGaugeLabels"));
            builder.AddMarkupContent(10, "<br " + ScopeAttribute + "><br " + ScopeAttribute + ">");
            builder.AddContent(11, RenderGauge(Localizer["result.average"].Value, "AverageGaugeMeter", "AverageMetricFins", "AverageGaugeLabels"));
            builder.AddMarkupContent(12, "<br " + ScopeAttribute + "><br " + ScopeAttribute + ">");
            // The slider is centred on the age stored in Model, not on loginState.Age.
            builder.AddContent(13, RenderAgeSlider(Model.Age));

            // This component never sets the input's value; OnAgeChange reads whatever value
            // arrives in the change event.
            builder.OpenElement(14, "input");
            builder.AddAttribute(15, "type", "hidden");
            builder.AddAttribute(16, "id", "CurrentAge");
            builder.AddAttribute(17, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnAgeChange));
            builder.AddAttribute(18, ScopeAttribute);
            builder.CloseElement();
        }

        builder.AddMarkupContent(19, "<br " + ScopeAttribute + "><br " + ScopeAttribute + "><br " + ScopeAttribute + ">");

        builder.OpenComponent<_MetricMenu>(20);
        builder.AddComponentParameter(21, "CompareLink", CompareLink);
        builder.AddComponentParameter(22, "GoalLink", GoalLink);
        builder.AddComponentParameter(23, "TrackLink", TrackLink);
        builder.AddComponentParameter(24, "IndexLink", IndexLink);
        builder.CloseComponent();

        // Closes the section, then the outer div; MenuFooter sits outside both.
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenComponent<MenuFooter>(25);
        builder.CloseComponent();
    }

    /// <summary>
    /// Static because it reads only its arguments and the constant. Sequence numbers restart at
    /// zero here, as AddContent places each fragment in its own region.
    /// </summary>
    private static RenderFragment RenderGauge(string label, string gaugeId, string metricFinId, string gaugeLabelId) => builder =>
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "dashboard-content center-content");
        builder.AddAttribute(2, ScopeAttribute);
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "gauge-slick-slider-container fix-gauge-width");
        builder.AddAttribute(5, ScopeAttribute);
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "gauge-slider comn-slide-arws");
        builder.AddAttribute(8, ScopeAttribute);
        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "dashboard-gauge1 dashboard-gauge flex col vertical-center");
        builder.AddAttribute(11, ScopeAttribute);

        builder.OpenComponent<_WheelCompare>(12);
        builder.AddComponentParameter(13, "Label", label);
        builder.AddComponentParameter(14, "id", gaugeId);
        builder.AddComponentParameter(15, "MetricFinId", metricFinId);
        builder.AddComponentParameter(16, "GaugeLabelId", gaugeLabelId);
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    };

    /// <summary>
    /// Emits 21 age entries, from currentAge minus 10 to plus 10 inclusive; for an age of 35 that
    /// is 25 through 45. The loop reuses sequence numbers 6 to 11 on each pass.
    /// </summary>
    private RenderFragment RenderAgeSlider(int currentAge) => builder =>
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "age-slider-con");
        builder.AddAttribute(2, ScopeAttribute);

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "age-slider comn-slide-arws flex");
        builder.AddAttribute(5, ScopeAttribute);
        for (var age = currentAge - 10; age <= currentAge + 10; age++)
        {
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "age-count");
            builder.AddAttribute(8, ScopeAttribute);
            builder.OpenElement(9, "p");
            builder.AddAttribute(10, ScopeAttribute);
            builder.AddContent(11, age);
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "age-selector");
        builder.AddAttribute(14, ScopeAttribute);
        builder.OpenElement(15, "span");
        builder.AddAttribute(16, ScopeAttribute);
        builder.AddContent(17, Localizer["result.age"].Value);
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
    };

    /// <summary>
    /// The V2 lookup is tried only when the first returns null. If both are null, Model stays null,
    /// so no gauges render and OnAfterRenderAsync never calls the script.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        var latestReading = await readingService.GetLatestByBodyMetricTypeIdsAsync(MetricService.CompareMetricTypes);
        if (latestReading == null)
        {
            latestReading = await readingService.GetLatestByBodyMetricTypeIdsV2Async(MetricService.CompareMetricTypes);
        }
        if (latestReading != null)
        {
            // The raw reading goes through ResultUtil.GetMetricReading before the metric service
            // builds the view model.
            Model = MetricService.GetCompareViewModel(ResultUtil.GetMetricReading(latestReading));
        }

    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // The script runs once, on the first render after a model was built, when the gauge
        // elements exist in the page.
        if (!compareRendered && Model != null)
        {
            // Set before the awaited call, so a render that happens while the script runs does not
            // start a second call.
            compareRendered = true;
            // The first argument tells the script whether a latest reading exists; when Latest is
            // null, every value taken from it is passed as null.
            await JS.InvokeVoidAsync("RenderCompare",
                 Model.Latest != null,
                 Model.Latest?.Properties.Min,
                 Model.Latest?.Properties.Max,
                 Model.Latest?.Properties.ValueColour,
                 Model.Latest?.Properties.NumberList,
                 Model.Latest?.ValueInUnit,
                 MetricService.UnitSymbol,
                 MetricService.DigitToRound,
                 Model.Latest?.Properties.ColourList);
        }

    }

    private async Task OnAgeChange(ChangeEventArgs e)
    {
        if (Model is not null)
        {

            // An age above 99 gets the age-not-set alert and sends no averages request.
            if (loginState.Age > 99)
            {
                await JS.InvokeVoidAsync("Alert", Localizer["result.age.not.set"].Value, Localizer["result.age.not.set.desc", Title].Value, Localizer["shared.ok"].Value, "error");
                return;
            }

            // An empty or whitespace value falls back to Model.Age; any other text goes to
            // int.Parse, which throws if it is not a whole number.
            var age = string.IsNullOrWhiteSpace(e.Value?.ToString()) ? Model.Age : int.Parse(e.Value.ToString()!);
            // SegmentalImpedanceTrunk is left out of the requested types. The query uses the
            // chosen age with the height from Model and the gender from loginState.
            var averages = await averageService.GetAverageAsync(MetricService.CompareMetricTypes.Where(m => m != (int)BodyMetricType.SegmentalImpedanceTrunk).ToList(), age, Model.Height, loginState.Gender);
            // Logs out and stops here: a failure has no averages to draw.
            if (!averages.IsSuccessful && averages.StatusCode == StatusUnauthenticated)
            {
                navigationManager.NavigateTo(LogOutLink, false, false);
                return;
            }
            // Checked after the unauthenticated case, so only failures with this exact status get
            // the no-internet alert.
            if (!averages.IsSuccessful && averages.StatusCode == StatusNoInternetConnectivity)
            {
                await JS.InvokeVoidAsync("Alert", Localizer["shared.no.internet"].Value, Localizer["error.message.error.please.try.againg.later"].Value, Localizer["shared.ok"].Value, "error");
                return;
            }
            // Catches every failed status not handled above.
            if (!averages.IsSuccessful)
            {
                await JS.InvokeVoidAsync("Alert", Localizer["shared.error"].Value, Localizer["error.message.error.please.try.againg.later"].Value, Localizer["shared.ok"].Value, "error");
                return;
            }
            // A successful result with no rows gets its own alert instead of drawing an empty
            // wheel.
            if (averages.IsSuccessful && averages.Data.Count == 0)
            {
                await JS.InvokeVoidAsync("Alert", Localizer["result.no.average.data"].Value, Localizer["result.no.average.data.desc", Title].Value, Localizer["shared.ok"].Value, "error");
                return;
            }
            // A null wheel ends the handler silently, with no refresh and no alert.
            var wheelModel = MetricService.GetCompareWheel(averages.Data, age, Model.Height);
            if (wheelModel is not null)
            {
                await JS.InvokeVoidAsync("RefreshAverage", wheelModel, MetricService.UnitSymbol);
            }

        }

    }
}
