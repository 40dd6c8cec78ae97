/*
 * Turns the seven phase-angle measurements of each reading into one averaged score and feeds it to
 * a rating wheel for the index, goal, compare and track views. GetIndexData is the core: every
 * view method runs its readings through it and then through GetMetricWheel. GetMetricWheel writes
 * the score into the one shared wheel generator before passing that generator to the inherited
 * MetricWheel. Because the generator holds the value between those two steps, each wheel must be
 * built fully before the next GetMetricWheel call overwrites it.
 */
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric;

public interface IPhaseAngleMetricService : IBaseMetricService
{
}

public class PhaseAngleMetricService : BaseMetricService, IPhaseAngleMetricService
{
    /// <summary>
    /// Created once per service and reused for every wheel; its MetricValue is replaced on each
    /// GetMetricWheel call.
    /// </summary>
    private readonly IRatingWheelGenerator _wheelGenerator;

    public PhaseAngleMetricService()
    {
        _wheelGenerator = new PhaseAngleWheelGenerator();
        MetricTypes=
            [
                (byte)BodyMetricType.PhaseAngleLeftArm, (byte)BodyMetricType.PhaseAngleRightArm,
                (byte)BodyMetricType.PhaseAngleLeftLeg, (byte)BodyMetricType.PhaseAngleRightLeg,
                (byte)BodyMetricType.PhaseAngleLeftLegLeftArm, (byte)BodyMetricType.PhaseAngleRightLegRightArm,(byte)BodyMetricType.PhaseAngleRightLegLeftLeg
            ];
        // Compare views need the Height measurement alongside the seven phase-angle types.
        CompareMetricTypes =[..this.MetricTypes, (byte)BodyMetricType.Height];
        GoalMetricTypes = MetricTypes;
        TrackMetricTypes = MetricTypes;
    }
    public BaseMeasurementWheelModel GetMetricWheel(WheelRequestModel request)
    {
        // The generator is stateful, so the value must be set before the generator is handed to
        // MetricWheel.
        _wheelGenerator.MetricValue = request.MetricValue;

        return MetricWheel(_wheelGenerator, request);
    }

    /// <summary>
    /// Builds one PhaseAngleModel per reading, keeps only those with a non-zero score and returns
    /// them oldest first. T must be PhaseAngleModel or a type it converts to by reference, or Cast
    /// throws InvalidCastException when ToList runs.
    /// </summary>
    public List<T> GetIndexData<T>(List<Reading> readings) where T : class
    {
        var data = new List<PhaseAngleModel>();

        for (var i = 0; i < readings.Count(); i++)
        {
            var reading = readings[i];

            // Missing measurements become 0 and Math.Abs makes negative values positive, so 0
            // means "absent" for the averaging below.
            var phaseAngle = new PhaseAngleModel
            {
                PhaseAngleLeftArm = Math.Abs(reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.PhaseAngleLeftArm)?.BodyMetricValue ?? 0),
                PhaseAngleRightArm = Math.Abs(reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.PhaseAngleRightArm)?.BodyMetricValue ?? 0),
                PhaseAngleLeftLeg = Math.Abs(reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.PhaseAngleLeftLeg)?.BodyMetricValue ?? 0),
                PhaseAngleRightLeg = Math.Abs(reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.PhaseAngleRightLeg)?.BodyMetricValue ?? 0),
                PhaseAngleLeftLegLeftArm = Math.Abs(reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId ==(byte)BodyMetricType.PhaseAngleLeftLegLeftArm)?.BodyMetricValue ?? 0),
                PhaseAngleRightLegRightArm = Math.Abs(reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.PhaseAngleRightLegRightArm)?.BodyMetricValue ?? 0),
                PhaseAngleRightLegLeftLeg = Math.Abs(reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.PhaseAngleRightLegLeftLeg)?.BodyMetricValue ?? 0),
                Date = reading.CreatedDate,
                ReadingId = reading.ReadingId
            };
            // When the right-leg-right-arm value is absent or 0, the left-leg-left-arm value
            // stands in for it, so that value is counted twice in the score average.
            if (phaseAngle.PhaseAngleRightLegRightArm == 0) phaseAngle.PhaseAngleRightLegRightArm = phaseAngle.PhaseAngleLeftLegLeftArm;
            phaseAngle.PhaseAngleLeftArmAsStr = phaseAngle.PhaseAngleLeftArm.ToString("0.0");
            phaseAngle.PhaseAngleRightArmAsStr = phaseAngle.PhaseAngleRightArm.ToString("0.0");
            phaseAngle.PhaseAngleLeftLegAsStr = phaseAngle.PhaseAngleLeftLeg.ToString("0.0");
            phaseAngle.PhaseAngleRightLegAsStr = phaseAngle.PhaseAngleRightLeg.ToString("0.0");
            phaseAngle.PhaseAngleLeftLegLeftArmAsStr = phaseAngle.PhaseAngleLeftLegLeftArm.ToString("0.0");
            phaseAngle.PhaseAngleRightLegRightArmAsStr = phaseAngle.PhaseAngleRightLegRightArm.ToString("0.0");
            phaseAngle.PhaseAngleRightLegLeftLegAsStr = phaseAngle.PhaseAngleRightLegLeftLeg.ToString("0.0");
            // Both the number strings and this date string follow the current culture, for example
            // in month abbreviations and the decimal separator.
            phaseAngle.DateAsStr = phaseAngle.Date.ToString("dd-MMM-yyyy HH:mm");

            phaseAngle.PhaseAngleScore = CalculatePhaseAngle(phaseAngle);
            phaseAngle.PhaseAngleScoreAsStr = phaseAngle.PhaseAngleScore.ToString("0.0");
            // A reading with no usable phase angle scores 0 and is dropped. Callers that call
            // First() on a single reading therefore need at least one non-zero angle in it.
            if (phaseAngle.PhaseAngleScore != 0)
                data.Add(phaseAngle);
        }

        return data.OrderBy(m => m.Date).Cast<T>().ToList();
    }

    /// <summary>
    /// Averages only the non-zero angles and rounds the result to one decimal. Example: LeftArm
    /// 6.2, RightArm 6.5 and LeftLegLeftArm 5.9, with no RightLegRightArm. The 5.9 is copied in,
    /// giving four values and a total of 24.5. Then 24.5 / 4 = 6.125, which rounds to 6.1.
    /// </summary>
    private float CalculatePhaseAngle(PhaseAngleModel phaseAngle)
    {
        var numOfReading = 0;

        // Same fallback as in GetIndexData; note that it also changes the model passed in.
        if (phaseAngle.PhaseAngleRightLegRightArm == 0) phaseAngle.PhaseAngleRightLegRightArm = phaseAngle.PhaseAngleLeftLegLeftArm;

        if (phaseAngle.PhaseAngleLeftArm != 0) numOfReading++;
        if (phaseAngle.PhaseAngleRightArm != 0) numOfReading++;
        if (phaseAngle.PhaseAngleLeftLegLeftArm != 0) numOfReading++;
        if (phaseAngle.PhaseAngleRightLegRightArm != 0) numOfReading++;
        if (phaseAngle.PhaseAngleLeftLeg != 0) numOfReading++;
        if (phaseAngle.PhaseAngleRightLeg != 0) numOfReading++;
        if (phaseAngle.PhaseAngleRightLegLeftLeg != 0) numOfReading++;
        var totalPhaseAngle = phaseAngle.PhaseAngleLeftArm + phaseAngle.PhaseAngleRightArm +
                              phaseAngle.PhaseAngleLeftLegLeftArm + phaseAngle.PhaseAngleRightLegRightArm +
                              phaseAngle.PhaseAngleLeftLeg
                              + phaseAngle.PhaseAngleRightLeg + phaseAngle.PhaseAngleRightLegLeftLeg;
        // Guards the division: with every angle at 0 the score is 0, which GetIndexData treats as
        // no data.
        if (numOfReading == 0) return 0;
        // The float quotient goes through decimal, so Math.Round(decimal, int) applies its default
        // to-even midpoint rounding to the decimal value.
        return (float)Math.Round((decimal)(totalPhaseAngle / numOfReading), 1);
    }

    public GoalViewModel GetGoalViewModel(Reading latestReading, List<Goal> goals)
    {
        // First() throws InvalidOperationException when the latest reading has no non-zero phase
        // angle, because GetIndexData drops such a reading.
        var latestModel = GetMetricWheel(new WheelRequestModel
        {
            MetricValue = GetIndexData<PhaseAngleModel>([latestReading]).First().PhaseAngleScore
        });
        var viewModel = SetGoalBase(goals, latestModel);
        viewModel.WheelLabel = "Phase Angle";
        // Each completed goal gets wheel properties for its target value. Every call reuses the
        // shared generator, so the latest wheel is finished before this loop starts.
        foreach (var completedGoal in viewModel.CompletedGoals)
        {
            completedGoal.WheelProperties = GetMetricWheel(new WheelRequestModel { MetricValue = completedGoal.Goal.TargetValue }).Properties;
        }
        return viewModel;
    }

    public CompareViewModel GetCompareViewModel(Reading latestReading)
    {
        var latestReadingData = GetIndexData<PhaseAngleModel>([latestReading]).First();

        var latestWheel = GetMetricWheel(new()
        {
            MetricValue = latestReadingData.PhaseAngleScore
        });

        // Height falls back to 0 when the reading has no Height measurement.
        return new()
        {
            Age = GlobalMetricShared.Age,
            Latest = latestWheel,
            Height = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.Height)?.BodyMetricValue ?? 0
        };
    }

    /// <summary>
    /// Wraps the averaged (type, value) pairs as the measurements of one reading with no date or id
    /// set, so the same scoring path applies. Pairs of other types are ignored by the lookups. If
    /// every phase-angle average is 0, First() throws.
    /// </summary>
    public BaseMeasurementWheelModel GetCompareWheel(List<Tuple<byte, float>> averages, int age, float height)
    {
        var readings = new List<Reading>()
        {
            new()
            {
                Measurements =averages.Select(m=> new Measurement()
                {
                    BodyMetricTypeId = m.Item1,
                    BodyMetricValue = m.Item2
                }).ToList()
            }
        };

        var averagePhaseAngle = GetIndexData<PhaseAngleModel>(readings).First();

        return GetMetricWheel(new WheelRequestModel
        {
            MetricValue = averagePhaseAngle.PhaseAngleScore
        });
    }

    public override TrackViewModel GetTrackViewModel(List<Reading> readings, int maxYear, int minYear,int currentYear)
    {
        var phaseAngles = GetIndexData<PhaseAngleModel>(readings);

        var model = new TrackViewModel();
        var trackModels = phaseAngles.Select(m => new TrackModel
        {
            Id = m.ReadingId,
            Date = m.Date,
            Value = m.PhaseAngleScore
        }).ToList();

        model.Tracks = trackModels;
        model.MinYear = minYear;
        model.MaxYear = maxYear;
        // Min and Max throw on an empty sequence, so an empty track list reports 0 for both
        // bounds. Value is non-null here because every track is given a score.
        model.MinValue = trackModels.Count > 0 ? trackModels.Min(m => m.Value!.Value) : 0;
        model.MaxValue = trackModels.Count > 0 ? trackModels.Max(m => m.Value!.Value)  : 0;
        model.CurrentYear = currentYear;

        return model;
    }
}
