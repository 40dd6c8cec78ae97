/*
 * Builds muscle-mass views. GetIndexData turns each reading into a MuscleModel holding segment
 * masses, each segment's share of total muscle mass, changes from the following reading, a rating
 * colour, an image and formatted strings. GetMetricWheel feeds muscle mass and its share of body
 * weight into the single shared generator and passes it to the base MetricWheel. The goal and
 * compare methods build wheel requests from the latest reading, from goal values or from averages,
 * and all go through GetMetricWheel. Gender always comes from GlobalMetricShared, and age does too
 * in every path except GetCompareWheel, which takes age from its caller.
 */
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric;

public interface IMuscleMassMetricService : IBaseMetricService
{
}

/// <summary>
/// Reports muscle mass (MuscleMass), its share of weight (BodyWeight) and the per-limb and trunk split. One
/// generator instance is reused and reconfigured on each call, so calls must not overlap.
/// </summary>
public class MuscleMassMetricService : BaseMetricService,
                                       IMuscleMassMetricService
{
    /// <summary>
    /// Holds one MuscleWheelGenerator for the whole service. Before each rating, Gender, Mass,
    /// Percentage, Age and UnitFormula are all set on it, so that no value carries over from an
    /// earlier call.
    /// </summary>
    private readonly IWheelGeneratorPercentage _wheelGenerator;

    public MuscleMassMetricService()
    {
        _wheelGenerator        = new MuscleWheelGenerator();
        // The unit formula is copied from the shared settings once, here, and later copied onto
        // the generator before each rating.
        UnitFormula            = GlobalMetricShared.UnitFormula;
        UnitSymbol             = GlobalMetricShared.UnitSymbol;
        UnitName               = GlobalMetricShared.UnitName;
        // These labels are built from GlobalMetricShared.UnitName when the service is constructed.
        // A later change to that setting is not reflected in an existing instance.
        InUnitName             = $"In {GlobalMetricShared.UnitName}";
        InUnitNameLocalisation = $"shared.in.{GlobalMetricShared.UnitName}";
        DecimalFormat          = "0.00";
        DigitToRound           = 2;
        Label                  = "Muscle Mass:";

        // BodyWeight is included with the segment masses because the muscle share of weight is
        // computed from it.
        MetricTypes = [
                          (byte)BodyMetricType.LeftArmMuscleMass,
                          (byte)BodyMetricType.RightArmMuscleMass,
                          (byte)BodyMetricType.LeftLegMuscleMass,
                          (byte)BodyMetricType.RightLegMuscleMass,
                          (byte)BodyMetricType.TrunkMuscleMass,
                          (byte)BodyMetricType.MuscleMass,
                          (byte)BodyMetricType.BodyWeight
                      ];

        // Height is listed for the compare view, which reports it, although GetCompareWheel
        // ignores its height argument.
        CompareMetricTypes = [(byte)BodyMetricType.BodyWeight, (byte)BodyMetricType.MuscleMass, (byte)BodyMetricType.Height];
        GoalMetricTypes    = [(byte)BodyMetricType.BodyWeight, (byte)BodyMetricType.MuscleMass];
        TrackMetricTypes   = [(byte)BodyMetricType.MuscleMass];
    }

    public List<T> GetIndexData<T>(List<Reading> readings) where T : class
    {
        // Only readings with non-null Measurements and a MuscleMass value become MuscleModel
        // entries.
        var indexList = new List<MuscleModel>();

        // Readings are taken as newest first: reading i + 1 supplies the previous values for
        // reading i. The last reading therefore gets none, and its changes are computed from null
        // previous values.
        for (var i = 0; i < readings.Count(); ++i)
        {
            var measurements = readings[i].Measurements;

            // Because these are declared inside the loop, each reading starts with null previous
            // values and keeps them when it is the last reading.
            float? previousLeftArmMuscleMass = default,
                   previousRightArmMuscleMass = default,
                   previousLeftLegMuscleMass  = default,
                   previousRightLegMuscleMass = default,
                   previousTrunkMuscleMass    = default,
                   previousMuscleMass         = default;

            if (i + 1 < readings.Count())
            {
                // A successor with null Measurements is treated as empty, leaving all previous
                // values null instead of throwing.
                var previousList = readings[i + 1].Measurements?.ToList() ?? [];

                previousLeftArmMuscleMass =
                    previousList.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.LeftArmMuscleMass)
                                ?.BodyMetricValue;

                previousRightArmMuscleMass =
                    previousList.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.RightArmMuscleMass)
                                ?.BodyMetricValue;

                previousLeftLegMuscleMass =
                    previousList.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.LeftLegMuscleMass)
                                ?.BodyMetricValue;

                previousRightLegMuscleMass =
                    previousList.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.RightLegMuscleMass)
                                ?.BodyMetricValue;

                previousTrunkMuscleMass =
                    previousList.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.TrunkMuscleMass)
                                ?.BodyMetricValue;

                previousMuscleMass =
                    previousList.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.MuscleMass)
                                ?.BodyMetricValue;
            }

            if (measurements != null)
            {
                var muscleMass = measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.MuscleMass)
                                            ?.BodyMetricValue;

                // A reading without MuscleMass is skipped, yet the reading before it has already
                // taken its previous values from it. Changes are therefore measured against the
                // immediate successor, not the nearest reading that produced a model.
                if (muscleMass == null)
                {
                    continue;
                }

                // Weight may be null here; it is passed on unchecked to GetMetricPercentage.
                var weight = measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.BodyWeight)
                                        ?.BodyMetricValue;

                // GetMetricPercentage receives weight first and muscle mass second for the overall
                // share. Below, each segment is passed second, with total muscle mass first.
                var model = new MuscleModel
                            {
                                LeftArmMuscleMass = measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.LeftArmMuscleMass)
                                                    ?.BodyMetricValue,
                                RightArmMuscleMass = measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.RightArmMuscleMass)
                                                     ?.BodyMetricValue,
                                LeftLegMuscleMass = measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.LeftLegMuscleMass)
                                                    ?.BodyMetricValue,
                                RightLegMuscleMass = measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.RightLegMuscleMass)
                                                     ?.BodyMetricValue,
                                TrunkMuscleMass = measurements.FirstOrDefault(a => a.BodyMetricTypeId
                                                                                                                   == (byte)BodyMetricType.TrunkMuscleMass)
                                                  ?.BodyMetricValue,
                                MuscleMass           = muscleMass,
                                MusclePercentage     = MeasurementHelper.GetMetricPercentage(weight, muscleMass),
                                PreviousLeftArmMuscleMass  = previousLeftArmMuscleMass,
                                PreviousRightArmMuscleMass = previousRightArmMuscleMass,
                                PreviousLeftLegMuscleMass  = previousLeftLegMuscleMass,
                                PreviousRightLegMuscleMass = previousRightLegMuscleMass,
                                PreviousTrunkMuscleMass    = previousTrunkMuscleMass,
                                PreviousMuscleMass         = previousMuscleMass,
                                Date                       = readings[i].CreatedDate
                            };

                // Segment shares are taken against total MuscleMass, not body weight, so they
                // describe how muscle is split between the limbs and the trunk.
                model.LeftArmMuscleMassPercentage = MeasurementHelper.GetMetricPercentage(model.MuscleMass, model.LeftArmMuscleMass);
                model.RightArmMuscleMassPercentage =
                    MeasurementHelper.GetMetricPercentage(model.MuscleMass, model.RightArmMuscleMass);
                model.LeftLegMuscleMassPercentage = MeasurementHelper.GetMetricPercentage(model.MuscleMass, model.LeftLegMuscleMass);
                model.RightLegMuscleMassPercentage =
                    MeasurementHelper.GetMetricPercentage(model.MuscleMass, model.RightLegMuscleMass);
                model.TrunkMuscleMassPercentage = MeasurementHelper.GetMetricPercentage(model.MuscleMass, model.TrunkMuscleMass);

                // GetMetricChange receives the previous value first and the current value second.
                // For the last reading every previous value is null.
                model.LeftArmMuscleMassChange = MeasurementHelper.GetMetricChange(model.PreviousLeftArmMuscleMass,  model.LeftArmMuscleMass);
                model.RightArmMuscleMassChange = MeasurementHelper.GetMetricChange(model.PreviousRightArmMuscleMass, model.RightArmMuscleMass);
                model.LeftLegMuscleMassChange = MeasurementHelper.GetMetricChange(model.PreviousLeftLegMuscleMass,   model.LeftLegMuscleMass);
                model.RightLegMuscleMassChange = MeasurementHelper.GetMetricChange(model.PreviousRightLegMuscleMass, model.RightLegMuscleMass);
                model.TrunkMuscleMassChange = MeasurementHelper.GetMetricChange(model.PreviousTrunkMuscleMass,       model.TrunkMuscleMass);
                model.MuscleMassChange = MeasurementHelper.GetMetricChange(model.PreviousMuscleMass,                 model.MuscleMass);

                // The shared generator is fully set here before GetColour runs, using the global
                // age and gender rather than any Age measurement in the reading. Dropping any of
                // these assignments would leave a value from the previous reading or from an
                // earlier GetMetricWheel call.
                _wheelGenerator.Gender        = GlobalMetricShared.Gender;
                _wheelGenerator.Mass          = muscleMass.Value;
                _wheelGenerator.Percentage    = model.MusclePercentage;
                _wheelGenerator.Age           = GlobalMetricShared.Age;
                _wheelGenerator.UnitFormula = UnitFormula;
                // The colour is stored as its string form, and the image choice below matches on
                // that text, so renaming a colour value changes which image is picked.
                model.RatingColour            = _wheelGenerator.GetColour().ToString();

                // Masses and changes are formatted through the base GetLabel, while the
                // percentages below use a fixed one-decimal format.
                model.TrunkMuscleMassAsStr = GetLabel(model.TrunkMuscleMass);

                model.LeftArmMuscleMassAsStr = GetLabel(model.LeftArmMuscleMass);
                model.LeftLegMuscleMassAsStr = GetLabel(model.LeftLegMuscleMass);
                model.RightArmMuscleMassAsStr = GetLabel(model.RightArmMuscleMass);
                model.RightLegMuscleMassAsStr = GetLabel(model.RightLegMuscleMass);
                model.MuscleMassAsStr = GetLabel(model.MuscleMass);

                model.TrunkMuscleMassChangeAsStr = GetLabel(model.TrunkMuscleMassChange);
                model.LeftArmMuscleMassChangeAsStr = GetLabel(model.LeftArmMuscleMassChange);
                model.LeftLegMuscleMassChangeAsStr = GetLabel(model.LeftLegMuscleMassChange);
                model.RightArmMuscleMassChangeAsStr = GetLabel(model.RightArmMuscleMassChange);
                model.RightLegMuscleMassChangeAsStr = GetLabel(model.RightLegMuscleMassChange);
                model.MuscleMassChangeAsStr = GetLabel(model.MuscleMassChange);

                // One decimal place is kept, e.g. 34.56 becomes "34.6", regardless of
                // DecimalFormat.
                model.RightLegMuscleMassPercentageAsStr = model.RightLegMuscleMassPercentage.ToString("0.0");
                model.RightArmMuscleMassPercentageAsStr = model.RightArmMuscleMassPercentage.ToString("0.0");
                model.TrunkMuscleMassPercentageAsStr = model.TrunkMuscleMassPercentage.ToString("0.0");
                model.LeftArmMuscleMassPercentageAsStr = model.LeftArmMuscleMassPercentage.ToString("0.0");
                model.LeftLegMuscleMassPercentageAsStr = model.LeftLegMuscleMassPercentage.ToString("0.0");
                model.MusclePercentageAsStr = model.MusclePercentage.ToString("0.0");

                // Blue and Green both map to the green figure and Yellow to amber. Any other
                // colour name, including an unexpected one, maps to red.
                model.Image = model.RatingColour == "Blue" || model.RatingColour == "Green"
                                  ? "muscle-green-body.png"
                                  : model.RatingColour == "Yellow" ? "muscle-amber-body.png" : "muscle-red-body.png";

                // A null change or a change of exactly zero leaves the arrow image unset. A
                // positive change shows up-arw.png and a negative one down-arw.png. The same rule
                // is repeated for each of the five segments.
                if (model.TrunkMuscleMassChange != null)
                {
                    switch (model.TrunkMuscleMassChange.Value)
                    {
                        case > 0:
                            model.TrunkMuscleMassChangeImage = "up-arw.png";
                            break;
                        case < 0:
                            model.TrunkMuscleMassChangeImage = "down-arw.png";
                            break;
                    }
                }
                if (model.LeftArmMuscleMassChange != null)
                {
                    switch (model.LeftArmMuscleMassChange.Value)
                    {
                        case > 0:
                            model.LeftArmMuscleMassChangeImage = "up-arw.png";
                            break;
                        case < 0:
                            model.LeftArmMuscleMassChangeImage = "down-arw.png";
                            break;
                    }
                }
                if (model.LeftLegMuscleMassChange != null)
                {
                    switch (model.LeftLegMuscleMassChange.Value)
                    {
                        case > 0:
                            model.LeftLegMuscleMassChangeImage = "up-arw.png";
                            break;
                        case < 0:
                            model.LeftLegMuscleMassChangeImage = "down-arw.png";
                            break;
                    }
                }
                if (model.RightArmMuscleMassChange != null)
                {
                    switch (model.RightArmMuscleMassChange.Value)
                    {
                        case > 0:
                            model.RightArmMuscleMassChangeImage = "up-arw.png";
                            break;
                        case < 0:
                            model.RightArmMuscleMassChangeImage = "down-arw.png";
                            break;
                    }
                }
                // Total muscle mass change gets no arrow image; only the five segments do.
                if (model.RightLegMuscleMassChange != null)
                {
                    switch (model.RightLegMuscleMassChange.Value)
                    {
                        case > 0:
                            model.RightLegMuscleMassChangeImage = "up-arw.png";
                            break;
                        case < 0:
                            model.RightLegMuscleMassChangeImage = "down-arw.png";
                            break;
                    }
                }

                // The date string uses the current culture's abbreviated month name, so the output
                // differs between cultures.
                model.DateAsStr = model.Date.ToString("dd-MMM-yyyy HH:mm");
                indexList.Add(model);
            }
        }
        // Models are sorted oldest first by Date. Cast<T> throws InvalidCastException unless every
        // MuscleModel is a T.
        return indexList.OrderBy(m => m.Date)
                        .Cast<T>()
                        .ToList();
    }

    public BaseMeasurementWheelModel GetMetricWheel(WheelRequestModel request)
    {
        // Percentage is always recomputed from Weight and MetricValue, so any Percentage the
        // caller set is overwritten. The request object is modified in place.
        request.Percentage = MeasurementHelper.GetMetricPercentage(request.Weight, request.MetricValue);

        // Age must be set, because Age.Value throws on null; every call in this class supplies it.
        _wheelGenerator.Age           = request.Age.Value;
        _wheelGenerator.Gender        = GlobalMetricShared.Gender;
        _wheelGenerator.Mass          = request.MetricValue;
        _wheelGenerator.Percentage    = request.Percentage.Value;
        _wheelGenerator.UnitFormula = UnitFormula;

        return MetricWheel(_wheelGenerator, request);
    }

    public GoalViewModel GetGoalViewModel(Reading latestReading, List<Goal> goals)
    {
        // The latest reading must contain BodyWeight and MuscleMass, or the dereference throws.
        var latestModel = GetMetricWheel(new WheelRequestModel
                                         {
                                             Age    = GlobalMetricShared.Age,
                                             Weight = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.BodyWeight)
                                                                   .BodyMetricValue,
                                             MetricValue = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.MuscleMass)
                                                                        .BodyMetricValue
                                         });

        var goalViewModel = SetGoalBase(goals, latestModel);

        // The goal wheel is captioned Muscle, unlike the metabolic-age goal view.
        goalViewModel.WheelLabel = "Muscle";

        // Remove the goals with no weight
        foreach (var goalModel in goalViewModel.CompletedGoals.ToList())
        {
            // The loop walks a ToList copy so goals can be removed from CompletedGoals during it.
            // For each kept goal, TargetValue is the muscle mass and SecondaryMetricValue the body
            // weight, so the goal wheel's percentage is computed against that weight.
            if (goalModel.Goal.SecondaryMetricValue != null)
            {
                var goalWheel = GetMetricWheel(new WheelRequestModel
                                               {
                                                   Age = GlobalMetricShared.Age,
                                                   MetricValue = goalModel.Goal.TargetValue,
                                                   Weight        = goalModel.Goal.SecondaryMetricValue.Value
                                               });

                goalModel.WheelProperties = goalWheel.Properties;
            }
            else
            {
                goalViewModel.CompletedGoals.Remove(goalModel);
            }
        }
        return goalViewModel;
    }

    /// <summary>
    /// Requires MuscleMass and BodyWeight in the latest reading, or it throws; a missing Height gives height 0.
    /// </summary>
    public CompareViewModel GetCompareViewModel(Reading latestReading)
    {
        var latestHeight = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.Height)
                                        ?.BodyMetricValue ?? 0;

        var muscleMass = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.MuscleMass)
                                      .BodyMetricValue;

        var weight = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.BodyWeight)
                                  .BodyMetricValue;

        // The wheel uses the shared age rather than any Age measurement in the reading.
        return new CompareViewModel
        {
            Age    = GlobalMetricShared.Age,
            Height = latestHeight,
            Latest = GetMetricWheel(new WheelRequestModel
                                    {
                                        Age = GlobalMetricShared.Age, Weight = weight, MetricValue = muscleMass
                                    })
        };
    }

    public BaseMeasurementWheelModel GetCompareWheel(List<Tuple<byte, float>> averages, int age, float height)
    {
        // Both averages are required, and if either is missing the method returns null instead of
        // a wheel. Height is not used, and the age comes from the caller, not from
        // GlobalMetricShared.
        var muscleMass = averages.FirstOrDefault(m => m.Item1 == (byte)BodyMetricType.MuscleMass);
        var weight     = averages.FirstOrDefault(m => m.Item1 == (byte)BodyMetricType.BodyWeight);

        if (muscleMass == null || weight == null)
        {
            return null;
        }
        return GetMetricWheel(new WheelRequestModel
                              {
                                  Weight      = weight.Item2,
                                  MetricValue = muscleMass.Item2,
                                  Age         = age
                              });
    }
}
