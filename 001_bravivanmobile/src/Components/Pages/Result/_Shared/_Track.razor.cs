/*
 * Shows a yearly track chart for one body metric. OnInitializedAsync reads the year range for
 * BodyMetricTypeId, loads the chosen year's readings through the reading service, and has
 * MetricService turn them into a TrackViewModel kept in Model. BuildRenderTree always draws the
 * page shell, and draws the canvas and year controls only once Model exists. OnAfterRenderAsync
 * then gives JavaScript a reference to this component and passes it the model's numbers to draw
 * the chart. Year changes come back through MoveYear, which reloads the page, and Dispose releases
 * the reference.
 */
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Microsoft.Extensions.Localization;
using bravivan.mobile.Resources.Resource.Text;
using bravivan.mobile.Components.Pages._Shared;

namespace bravivan.mobile.Components.Pages.Result._Shared
{
    public class _Track  : ComponentBase, IDisposable
    {
        [Parameter]
        public string Title { get; set; }
        /// <summary>
        /// Year arrives as text. When blank, the latest year with readings is shown; otherwise the
        /// text must parse as an int.
        /// </summary>
        [Parameter]
        public string Year { get; set; } = string.Empty;
        /// <summary>
        /// Base address for year links; MoveYear appends a slash and the year to it.
        /// </summary>
        [Parameter]
        public string Url { get; set; } = string.Empty;
        /// <summary>
        /// Selects only which metric's year range is read; the readings themselves come from
        /// MetricService.TrackMetricTypes.
        /// </summary>
        [Parameter]
        public byte BodyMetricTypeId { get; set; }

        /// <summary>
        /// Supplies both the metric types to load and the conversion of the loaded readings into
        /// the chart model.
        /// </summary>
        [Parameter]
        public IBaseMetricService MetricService { get; set; }

        [Parameter]
        public string IndexLink { get; set; }

        [Parameter]
        public string CompareLink { get; set; }
        [Parameter]
        public string GoalLink { get; set; }
        [Parameter]
        public string TrackLink { get; set; }
        /// <summary>
        /// Passed to the header component as its InfoKey.
        /// </summary>
        [Parameter]
        public string Key { get; set; }

        [Inject]
        private IJSRuntime JS { get; set; }
        [Inject]
        private NavigationManager navigationManager { get; set; }

        [Inject]
        private LoginState loginState { get; set; }

        [Inject]
        private ITimeZoneService timeZoneService { get; set; }

        [Inject]
        private IReadingService readingService { get; set; }

        /// <summary>
        /// Null until OnInitializedAsync finds a year range. While it is null, only the header and
        /// footer render and no chart is drawn.
        /// </summary>
        private TrackViewModel Model;

        [Inject]
        private IStringLocalizer<TextResource> Localizer { get; set; }
        protected override async Task OnInitializedAsync()
        {
            var maxMinYear = await readingService.GetMaxMinYearAsync(BodyMetricTypeId);
            // Without a year range there is nothing to chart, so Model stays null.
            if (maxMinYear != null)
            {
                // Example: if Year is "" and MaxYear is N, currentYear is N. A non-blank Year,
                // such as the segment MoveYear appends to Url, is parsed instead.
                var currentYear = !string.IsNullOrWhiteSpace(Year) ? int.Parse(Year) : maxMinYear.MaxYear;
                // Readings are fetched for all of the service's track types, but only for
                // currentYear.
                var readings = await readingService.GetByBodyMetricTypeIdsYearAsync(MetricService.TrackMetricTypes, currentYear);
                Model = MetricService.GetTrackViewModel(readings, maxMinYear.MaxYear, maxMinYear.MinYear, currentYear);
            }


        }
        /// <summary>
        /// Created once, when the chart is first drawn. A non-null value is the guard that stops
        /// the chart being drawn again, and it is the object Dispose releases.
        /// </summary>
        private DotNetObjectReference<_Track> trackObjRef;
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The canvas exists only after the render that first holds Model, so the chart is
            // drawn once, here, on that render.
            if (trackObjRef == null && Model != null)
            {


                trackObjRef = DotNetObjectReference.Create(this);

                // JavaScript receives the reference before the chart is drawn. That reference is
                // its only way to call MoveYear.
                await JS.InvokeAsync<string>("SetDotNetHelper", trackObjRef);

                // Passes the current, maximum and minimum years, the value range and the track
                // data; the last two arguments are fixed.
                await JS.InvokeVoidAsync("RenderTrack", Model.CurrentYear, Model.MaxYear, Model.MinYear, Model.MaxValue, Model.MinValue, Model.Tracks, 0, "");
            }
        }


        /// <summary>
        /// Called from JavaScript through trackObjRef, not from .NET code in this component.
        /// </summary>
        [JSInvokable]
        public void MoveYear(int year)
        {
            // forceLoad true makes a full browser load, so a fresh component reads the new year
            // and draws a new chart. Example: Url "/x" and year 7 navigate to "/x/7".
            navigationManager.NavigateTo($"{Url}/{year}", true);
        }

        /// <summary>
        /// trackObjRef is still null if Model was never built and the chart never drawn, hence the
        /// null-conditional call.
        /// </summary>
        public void Dispose() => trackObjRef?.Dispose();

        /// <summary>
        /// Each sequence number is fixed to its code location so Blazor can diff renders; any new
        /// frame needs its own number.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "page-slide-in-from-right");
            builder.AddAttribute(2, "b-9hsncj3hh2");

            // The header renders whether or not Model was built.
            builder.OpenComponent<_ResultPageHeader>(3);
            builder.AddComponentParameter(4, "Title", Title);
            builder.AddComponentParameter(5, "InfoKey", Key);
            builder.CloseComponent();

            if (Model != null)
            {
                builder.OpenElement(6, "section");
                builder.AddAttribute(7, "class", "dashboard-pages");
                builder.AddAttribute(8, "b-9hsncj3hh2");

                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "dashboard-content center-content");
                builder.AddAttribute(11, "b-9hsncj3hh2");

                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "track-progress-container");
                builder.AddAttribute(14, "b-9hsncj3hh2");
                // The canvas and buttons use fixed ids, so two of these components on one page
                // would clash. The buttons call script functions directly rather than .NET
                // handlers.
                builder.AddMarkupContent(15, "<div class b-9hsncj3hh2><canvas id=\"trackChart\" width=\"1000\" height=\"500\" b-9hsncj3hh2></canvas></div>\r\n                    ");
                builder.AddMarkupContent(16, "<div class=\"track-date-control flex align-center horizontal-center mt-5\" b-9hsncj3hh2><button type=\"button\" class=\"btn btn-pre\" id=\"previousTrackBtn\" onclick=\"toPreviousTrackDate()\" b-9hsncj3hh2><img src=\"/images/lft-icon.svg\" alt b-9hsncj3hh2></button>\r\n                        <div class=\"date-btn track-record-date\" b-9hsncj3hh2><span class=\"btn btn-primary\" id=\"currentTrackDate\" b-9hsncj3hh2></span></div>\r\n                        <button class=\"btn btn-nxt\" id=\"nextTrackBtn\" onclick=\"toNextTrackDate()\" b-9hsncj3hh2><img src=\"/images/rit-icon.svg\" alt b-9hsncj3hh2></button></div>\r\n\r\n                    ");

                // The month toggle is rendered but hidden by its inline style.
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "track-year-view-checkbox");
                builder.AddAttribute(19, "style", "display:none");
                builder.AddAttribute(20, "b-9hsncj3hh2");
                builder.AddMarkupContent(21, "<div class=\"month-check\" b-9hsncj3hh2><label class=\"month-switch\" b-9hsncj3hh2><input type=\"checkbox\" id=\"IsMonthView\" b-9hsncj3hh2>\r\n                                <span class=\"slider round\" b-9hsncj3hh2></span></label></div>\r\n                        ");

                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "class", "month-label");
                builder.AddAttribute(24, "b-9hsncj3hh2");
                builder.OpenElement(25, "label");
                builder.AddAttribute(26, "b-9hsncj3hh2");
                // This label is the only localized text here; the rest of the markup is literal.
                builder.AddContent(27, Localizer["result.month"].Value);
                builder.CloseElement();
                builder.CloseElement();

                // These three calls close the toggle wrapper, the progress container and the
                // content div, in that order. The section stays open so the menu renders inside
                // it.
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.AddMarkupContent(28, "\r\n            <br b-9hsncj3hh2><br b-9hsncj3hh2>\r\n            ");

                builder.OpenComponent<_MetricMenu>(29);
                builder.AddComponentParameter(30, "CompareLink", CompareLink);
                builder.AddComponentParameter(31, "GoalLink", GoalLink);
                builder.AddComponentParameter(32, "TrackLink", TrackLink);
                builder.AddComponentParameter(33, "IndexLink", IndexLink);
                builder.CloseComponent();

                // Closes the section, which is opened only when Model exists.
                builder.CloseElement();
            }

            // The outer div closes here, so the footer renders outside it even when Model is null.
            builder.CloseElement();
            builder.AddMarkupContent(34, "\r\n\r\n");

            builder.OpenComponent<MenuFooter>(35);
            builder.CloseComponent();
        }
    }

}
