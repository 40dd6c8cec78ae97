/*
 * Page that fetches readings for the fat-mass metric types, lets the metric service turn them into
 * a list of FatModel for display, and then asks JavaScript to draw the human body figure after
 * rendering.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Threading.Tasks;
using bravivan.shared.metric;
using bravivan.mobile.Resources.Resource.Text;

namespace bravivan.mobile.Components.Pages.Result.Fat
{
    [Route("/fat/index")]
    public partial class Index : ComponentBase
    {
        [Inject] private IJSRuntime JS { get; set; }
        [Inject] private LoginState loginState { get; set; }
        [Inject] IReadingService readingService { get; set; }
        [Inject] IFatMassMetricService metricService { get; set; }
        [Inject] IStringLocalizer<TextResource> Localizer { get; set; }

        /// <summary>
        /// Stays null until OnInitializedAsync finishes, and the page can render before then.
        /// </summary>
        private List<FatModel> Model;

        protected override async Task OnInitializedAsync()
        {
            var readings = await readingService.GetByBodyMetricTypeIdsAsync(this.metricService.MetricTypes, 10);

            this.Model = this.metricService.GetIndexData<FatModel>(readings);
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Runs after every render, not only the first, because firstRender is never checked.
            await JS.InvokeVoidAsync("RenderHumanBody");
        }
    }
}
