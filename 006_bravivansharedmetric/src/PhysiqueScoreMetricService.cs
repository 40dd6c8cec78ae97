/*
 * Derives a physique score from fat percentage and muscle score through an injected calculator,
 * and packages the result with display strings, rating name, colour and goals. GetIndexData reads
 * weight, fat mass and muscle score from each reading and uses the weight-based GetPhysiqueScore.
 * That overload converts the figures to a percentage and calls the percentage-based overload,
 * which the goal view also calls directly. Gender is always read from GlobalMetricShared, and
 * every call inside this class passes GlobalMetricShared.Age as the age.
 */
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric;

public class PhysiqueScoreMetricService : IPhysiqueScoreMetricService
{
    private IPhysiqueScoreCalculator _physiqueScoreCalculator;
    private readonly List<byte> MetricTypes;
    public PhysiqueScoreMetricService(IPhysiqueScoreCalculator physiqueScoreCalculator)
    {
        _physiqueScoreCalculator = physiqueScoreCalculator;
        MetricTypes = new List<byte> {(byte)BodyMetricType.MuscleScore, (byte)BodyMetricType.BodyWeight, (byte)BodyMetricType.FatMass };
    }

    public List<byte> GetMetricTypes() => MetricTypes;

    public List<T> GetIndexData<T>(List<Reading> readings) where T : class
    {
        var data = new List<PhysiqueScoreModel>();

        for (var i = 0; i < readings.Count; i++)
        {
            var measurements = readings[i].Measurements;
            if (measurements.Any())
            {
                var weight = measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.BodyWeight)?.BodyMetricValue;
                var fat = measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.FatMass)?.BodyMetricValue;
                var muscleScore = measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.MuscleScore)?.BodyMetricValue;

                // A reading that lacks any of the three measurements is skipped entirely, so the
                // result may be shorter than the input or empty.
                if (weight.HasValue && fat.HasValue && muscleScore.HasValue)
                {
                    var physiqueScoreModel = GetPhysiqueScore(weight.Value, fat.Value, muscleScore.Value,GlobalMetricShared.Age, readings[i].CreatedDate);
                    // CSS class name built from the colour; for example, a colour that prints as
                    // Green gives "Green-pointer".
                    physiqueScoreModel.ColourCss = physiqueScoreModel.RatingColour.ToString() + "-pointer";
                    data.Add(physiqueScoreModel);
                }


            }

        }

        return data.OrderBy(m => m.Date).Cast<T>().ToList();
    }

    /// <summary>
    /// Only age comes from the argument; gender is read from GlobalMetricShared.
    /// </summary>
    public List<BodyPhysiqueRating> GetPhysiqueRatings(int age) => _physiqueScoreCalculator.Calculate(GlobalMetricShared.Gender, age);

    public PhysiqueScoreModel GetPhysiqueScore(float bodyWeight, float fatWeight, float muscleScore, int age, DateTime? date = null)
    {
        // This five-argument form is the one GetIndexData uses. It works from body weight and fat
        // mass rather than a ready percentage.
        var fatPercentage = MeasurementHelper.GetMetricPercentage(bodyWeight, fatWeight);

        return GetPhysiqueScore(fatPercentage, muscleScore, age, date);
    }

    public PhysiqueScoreModel GetPhysiqueScore(float fatPercentage, float muscleScore, int age, DateTime? date = null)
    {

        var physiqueScore = _physiqueScoreCalculator.Calculate(fatPercentage, muscleScore, GlobalMetricShared.Gender, age);


        var model = new PhysiqueScoreModel
        {
            FatPercentage = fatPercentage,
            FatPercentageAsStr = Math.Round(fatPercentage, 2).ToString("0.0") + "%",
            MuscleScore = muscleScore,
            MuscleScoreAsStr = Math.Round(muscleScore, 1).ToString("0.0"),
            Rating = (int)physiqueScore.PhysiqueScoreType,
            RatingName = EnumAttributes.Get<PhysiqueScoreNameAttribute>(physiqueScore.PhysiqueScoreType).Name,
            RatingNameLocalisation = EnumAttributes.Get<PhysiqueScoreNameLocalisationAttribute>(physiqueScore.PhysiqueScoreType).Name,
            RatingColour = EnumAttributes.Get<PhysiqueScoreColourAttribute>(physiqueScore.PhysiqueScoreType).Colour,
            PhysiqueScore = physiqueScore,
            Date = date ?? DateTime.Now

        };
        model.DateAsStr = model.Date.ToString("dd-MMM-yyyy HH:mm");
        return model;
    }

    public PhysiqueScoreGoalViewModel GetGoalViewModel(Reading latestReading, List<Goal>muscleScoreGoals, List<Goal> fatGoals)
    {
        var model = new PhysiqueScoreGoalViewModel
        {
            Latest = this.GetIndexData<PhysiqueScoreModel>(new List<Reading> { latestReading }).FirstOrDefault(),
            GoalFat = fatGoals.FirstOrDefault(m => !m.CompletedDate.HasValue),
            GoalMuscle = muscleScoreGoals.FirstOrDefault(m => !m.CompletedDate.HasValue),
            BodyPhysiqueRatings = this.GetPhysiqueRatings(GlobalMetricShared.Age),
        };

        // A physique goal needs both an open fat goal and an open muscle goal. If only one of them
        // is open, both are replaced by the defaults below.
        if (model.GoalFat != null && model.GoalMuscle != null)
        {
            // Three arguments bind to the percentage overload, so the fat goal's target is read as
            // a fat percentage, not a fat mass.
            model.Goal = this.GetPhysiqueScore(model.GoalFat.TargetValue, model.GoalMuscle.TargetValue, GlobalMetricShared.Age);
            model.HasGoal = true;
        }
        else
        {
            // In the default goal, 20 is passed as the fat percentage and 0 as the muscle score;
            // each default goal starts from the latest value of its own metric (0 without one).
            model.Goal = this.GetPhysiqueScore(20, 0, GlobalMetricShared.Age);
            // When there is no latest score (FirstOrDefault gave null), the start values fall back
            // to 0.
            model.GoalFat = new Goal
            {
                StartDate = DateTime.UtcNow,
                StartValue = model.Latest?.FatPercentage ?? 0,
                TargetValue = 20
            };
            model.GoalMuscle = new Goal
            {
                StartDate = DateTime.UtcNow,
                StartValue = model.Latest?.MuscleScore ?? 0,
                TargetValue = 0
            };
            model.HasGoal = false;
        }
        return model;
    }
}
