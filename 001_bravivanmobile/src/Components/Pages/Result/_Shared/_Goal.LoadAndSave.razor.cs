/*
 * Loads the latest reading and the goals for one body metric and turns them into a goal view model
 * for the markup to draw. It starts the gauge script once that model exists and saves a new target
 * when Set is pressed. Initialization fills GoalModel and TargetValue, and rendering reads both.
 * The save handler uses GoalModel's current goal, then navigates so that the page loads again with
 * fresh data.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using bravivan.mobile.data;
using bravivan.shared.metric;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace bravivan.mobile.Components.Pages.Result._Shared;

public partial class _Goal : ComponentBase
{
    [Parameter] public string? Title { get; set; }
    /// <summary>
    /// Supplies the metric type lists, unit conversion, interval and unit symbol. It is used
    /// without a null check, so the parent must set it.
    /// </summary>
    [Parameter] public IBaseMetricService MetricService { get; set; }
    [Parameter] public byte BodyMetricTypeId { get; set; }
    /// <summary>
    /// When this is set, each goal also gets the secondary metric measured at that goal's start
    /// date.
    /// </summary>
    [Parameter] public byte? SecondaryBodyMetricTypeId { get; set; }
    [Parameter] public string? Url { get; set; }
    [Parameter] public string? IndexLink { get; set; }
    [Parameter] public string? CompareLink { get; set; }
    [Parameter] public string? GoalLink { get; set; }
    [Parameter] public string? TrackLink { get; set; }
    [Parameter] public string? Key { get; set; }

    [Inject] private NavigationManager navigationManager { get; set; }
    [Inject] private IJSRuntime JS { get; set; }
    [Inject] private IGoalService goalService { get; set; }
    [Inject] private IReadingService readingService { get; set; }
    [Inject] private IStringLocalizer<Resources.Resource.Text.TextResource> Localizer { get; set; }

    /// <summary>
    /// Stays null until initialization finds a reading, and the markup shows its main section only
    /// when it is set.
    /// </summary>
    private GoalViewModel? GoalModel;
    protected float TargetValue { get; set; }

    protected override async Task OnInitializedAsync()
    {
        bravivan.mobile.model.Reading? reading = await readingService.GetLatestByBodyMetricTypeIdsAsync(MetricService.GoalMetricTypes);

        // Falls back to the compare metric types through the V2 lookup. If neither lookup finds a
        // reading, GoalModel stays null.
        if (reading == null)
        {
            reading = await readingService.GetLatestByBodyMetricTypeIdsV2Async(MetricService.CompareMetricTypes);
        }

        if (reading == null)
        {
            return;
        }

        var goals = await goalService.GetGoalsAsync(BodyMetricTypeId);
        var metricGoals = new List<bravivan.shared.metric.Goal>(goals.Count);
        foreach (var goal in goals)
        {
            var metricGoal = ResultUtil.GetMetricGoal(goal);

            // This makes one awaited lookup per goal, run one after another, so five goals cost
            // five calls.
            if (SecondaryBodyMetricTypeId.HasValue)
            {
                metricGoal.SecondaryMetricValue = await readingService.GetMeasurementForGoalAsync(goal.StartDate, SecondaryBodyMetricTypeId.Value);
            }
            metricGoals.Add(metricGoal);
        }

        var goalViewModel = MetricService.GetGoalViewModel(ResultUtil.GetMetricReading(reading), metricGoals);
        // Goals are ordered oldest start date first. Among goals with the same start date,
        // completed ones come before open ones, because true sorts above false in descending
        // order.
        goalViewModel.CompletedGoals = goalViewModel.CompletedGoals.OrderBy(m => m.Goal.StartDate)
                                           .ThenByDescending(m => m.IsCompleted)
                                           .ToList();

        // Seeds the hidden input, and through it the Set button, with the current target in
        // display units.
        TargetValue = goalViewModel.Goal.TargetValueInUnit;
        GoalModel = goalViewModel;
    }
    private bool goalRendered;
    /// <summary>
    /// The gauge script runs once, on the first render that holds GoalModel, which may come after
    /// the first render because initialization awaits.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!goalRendered && GoalModel != null)
        {
            // The flag is set before the await, so a render that lands while the call is pending
            // cannot start it a second time.
            goalRendered = true;
            await JS.InvokeVoidAsync("RenderGoal", GoalModel.Latest.Properties.Min, GoalModel.Latest.Properties.Max, MetricService.Interval, MetricService.UnitSymbol);
        }
    }
    private async Task SetTargetGoalHandler(float target)
    {
        if (GoalModel != null)
        {
            // The new goal keeps the current goal's start value, and the chosen target is
            // converted with GetValueInUnitForGoal before it is sent.
            var response = await goalService.CreateGoalAsync(
                BodyMetricTypeId,
                GoalModel.Goal.Goal.StartValue, MetricService.GetValueInUnitForGoal(target));

            // Status 1001 logs out and stops here. Other failures are ignored, and the page
            // simply reloads.
            if (!response.IsSuccessful && response.StatusCode == (int)ApiInternalStatusCode.Unauthenticated)
            {
                navigationManager.NavigateTo("/account/logout", false);
                return;
            }
            // A forceLoad of true reloads the page, which runs initialization again and shows the
            // saved goal.
            navigationManager.NavigateTo(Url, true);
        }
    }
}
