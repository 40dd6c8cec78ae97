/*
 * Turns stored body-composition readings into display models for two mass metrics, bone mineral
 * mass and fat-free mass, each as a service derived from BaseMetricService. Each constructor fixes
 * the metric type lists and display settings. Every public view (history, goal, compare) passes
 * its values through GetMetricWheel, which derives a percentage of body weight, loads it into the
 * one wheel generator held by the service instance and hands both to the base MetricWheel. Because
 * that generator is a single mutable field, each GetMetricWheel call must set all its inputs
 * before MetricWheel runs, and calls on one instance should not overlap. History views expect
 * readings newest first and return them oldest first.
 */
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric
{
    public interface IBoneMassMetricService : IBaseMetricService
    {
    }

    public interface IFatFreeMassMetricService : IBaseMetricService
    {
    }

    /// <summary>
    /// Bone mineral mass history, gauge and comparison views. BoneMass is the mass, BodyWeight the
    /// weight and Height the height.
    /// </summary>
    public class BoneMassMetricService : BaseMetricService, IBoneMassMetricService
    {
        /// <summary>
        /// Reused for every wheel. Its Gender, Mass, Weight and UnitFormula are overwritten on each
        /// GetMetricWheel call rather than fixed here.
        /// </summary>
        private readonly IWheelGeneratorMass _wheelGenerator;
        public BoneMassMetricService()
        {
            _wheelGenerator = new BoneMassWheelGenerator();
            // Unit settings are copied from GlobalMetricShared once, at construction, so a later
            // change there is not seen by these properties. GetMetricWheel, by contrast, reads
            // UnitFormula afresh on every call.
            UnitFormula = GlobalMetricShared.UnitFormula;
            UnitSymbol = GlobalMetricShared.UnitSymbol;
            UnitName = GlobalMetricShared.UnitName;
            InUnitName = "In " + GlobalMetricShared.UnitName;
            InUnitNameLocalisation = "shared.in." + GlobalMetricShared.UnitName;
            DecimalFormat = "0.00";
            DigitToRound = 2;
            Label = "Bone Mineral Mass:";

            // Both bone mass and body weight are needed, since the percentage shown is mass
            // against weight. The spreads below build new lists, so CompareMetricTypes becomes
            // [BoneMass, BodyWeight, Height] and GoalMetricTypes is an independent copy of the
            // first two.
            MetricTypes = [(byte)BodyMetricType.BoneMass, (byte)BodyMetricType.BodyWeight];
            CompareMetricTypes = [.. MetricTypes, (byte)BodyMetricType.Height];
            GoalMetricTypes = [.. MetricTypes];
            TrackMetricTypes = [(byte)BodyMetricType.BoneMass];
        }

        /// <summary>
        /// Builds one BoneModel per reading that has both bone mass and weight; readings lacking
        /// either are skipped without notice. T must be BoneModel or a type it casts to by
        /// reference, or Cast throws when the result is built.
        /// </summary>
        public List<T> GetIndexData<T>(List<Reading> readings) where T : class
        {
            List<BoneModel> response = [];

            for (int i = 0; i < readings.Count; i++)
            {
                var reading = readings[i];
                var massMeasure = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.BoneMass)?.BodyMetricValue;
                var weightMeasure = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.BodyWeight)?.BodyMetricValue;

                if (massMeasure != null && weightMeasure != null)
                {
                    // readings[i + 1] is taken as the visit before this one, so the input must be
                    // newest first. Its bone mass is used even if that reading is itself skipped
                    // for lacking weight. When it has no bone-mass entry, or this is the final
                    // element, null is passed to GetMetricChange.
                    float? previousMassMeasurement = (i + 1 == readings.Count) ? null : readings[i + 1].Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.BoneMass)?.BodyMetricValue;

                    var result = new BoneModel
                    {
                        BoneMass = massMeasure.Value,
                        BonePercentage = MeasurementHelper.GetMetricPercentage(weightMeasure, massMeasure),
                        Date = reading.CreatedDate,
                        BoneMassChange = MeasurementHelper.GetMetricChange(previousMassMeasurement, massMeasure.Value),
                    };

                    // A zero or null change leaves BoneMassChangeImage unset. For example, a
                    // change of 0.12 gets the up arrow, -0.05 gets the down arrow and 0 gets no
                    // image.
                    if (result.BoneMassChange != null)
                    {
                        if (result.BoneMassChange > 0)
                        {
                            result.BoneMassChangeImage = "up-arw.png";
                        }
                        else if (result.BoneMassChange < 0)
                        {
                            result.BoneMassChangeImage = "down-arw.png";
                        }
                    }
                    result.BoneMassAsStr = GetLabel(result.BoneMass);
                    result.BoneMassChangeAsStr = GetLabel(result.BoneMassChange);
                    // The percentage is shown with one decimal, so 4.567 becomes "4.6".
                    result.BonePercentageAsStr = result.BonePercentage.ToString("0.0");
                    result.DateAsStr = result.Date.ToString("dd-MMM-yyyy HH:mm");

                    response.Add(result);

                }
            }
            // Ascending date order reverses the newest-first input, so the earliest visit comes
            // first in the result.
            return [.. response.OrderBy(m => m.Date).Cast<T>()];
        }
        public BaseMeasurementWheelModel GetMetricWheel(WheelRequestModel request)
        {
            // The percentage is derived here and written back onto request, overwriting any value
            // the caller set, before MetricWheel receives the same request. The bone generator is
            // given mass and weight rather than the percentage.
            request.Percentage = MeasurementHelper.GetMetricPercentage(request.Weight, request.MetricValue);
            _wheelGenerator.Gender = GlobalMetricShared.Gender;
            _wheelGenerator.Mass = request.MetricValue;
            _wheelGenerator.Weight = (float)request.Weight;
            _wheelGenerator.UnitFormula = GlobalMetricShared.UnitFormula;
            return MetricWheel(_wheelGenerator, request);
        }
        /// <summary>
        /// The latest reading must hold both weight and bone mass, because the lookups dereference
        /// FirstOrDefault without a null check and throw NullReferenceException otherwise.
        /// </summary>
        public GoalViewModel GetGoalViewModel(Reading latestReading, List<Goal> goals)
        {
            var latest = GetMetricWheel(new WheelRequestModel()
            {
                Weight = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.BodyWeight).BodyMetricValue,
                MetricValue = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.BoneMass).BodyMetricValue,
            });
            var result = SetGoalBase(goals, latest);
            result.WheelLabel = "Bone";
            // Iterating a ToList copy lets the loop remove goals from CompletedGoals. A goal with
            // a SecondaryMetricValue gets a wheel built with that value as the weight and
            // TargetValue as the mass; a goal without one is dropped from the completed list.
            foreach (var goal in result.CompletedGoals.ToList())
            {
                if (goal.Goal.SecondaryMetricValue != null)
                {
                    goal.WheelProperties = GetMetricWheel(new WheelRequestModel() { MetricValue = goal.Goal.TargetValue, Weight = goal.Goal.SecondaryMetricValue }).Properties;
                }
                else
                {
                    result.CompletedGoals.Remove(goal);
                }
            }
            return result;
        }
        /// <summary>
        /// Uses First-style lookups with no null guard, so the latest reading must contain mass and
        /// weight; a missing height gives 0.
        /// </summary>
        public CompareViewModel GetCompareViewModel(Reading latestReading)
        {
            var height = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.Height)?.BodyMetricValue ?? 0;
            return new CompareViewModel()
            {
                Age = GlobalMetricShared.Age,
                Height = height,
                Latest = GetMetricWheel(new WheelRequestModel()
                {
                    MetricValue = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.BoneMass).BodyMetricValue,
                    Weight = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.BodyWeight).BodyMetricValue,
                })

            };
        }
        /// <summary>
        /// Looks up averages by metric type id. If either the bone-mass tuple or the weight tuple
        /// is absent, FirstOrDefault yields null and the method returns null instead of a wheel.
        /// </summary>
        public BaseMeasurementWheelModel GetCompareWheel(List<Tuple<byte, float>> averages, int age, float height)
        {
            var massAverage = averages.FirstOrDefault(m => m.Item1 == (byte)BodyMetricType.BoneMass);
            var weightAverage = averages.FirstOrDefault(m => m.Item1 == (byte)BodyMetricType.BodyWeight);
            if (massAverage == null || weightAverage == null)
            {
                return null;
            }
            return GetMetricWheel(new WheelRequestModel() { Weight = weightAverage.Item2, MetricValue = massAverage.Item2 });

        }
    }

    /// <summary>
    /// Fat-free mass history, gauge, goal and comparison views. FatFreeMass is the mass and BodyWeight
    /// the weight.
    /// </summary>
    public class FatFreeMassMetricService : BaseMetricService, IFatFreeMassMetricService
    {
        /// <summary>
        /// Percentage-based generator, shared across calls as in the bone service. Its Age, Gender,
        /// Mass, Percentage and UnitFormula are reset on every GetMetricWheel call.
        /// </summary>
        private readonly IWheelGeneratorPercentage _wheelGenerator;
        public FatFreeMassMetricService()
        {
            _wheelGenerator = new FatFreeMassWheelGenerator();
            UnitFormula = GlobalMetricShared.UnitFormula;
            UnitSymbol = GlobalMetricShared.UnitSymbol;
            UnitName = GlobalMetricShared.UnitName;
            InUnitName = "In " + GlobalMetricShared.UnitName;
            InUnitNameLocalisation = "shared.in." + GlobalMetricShared.UnitName;
            DecimalFormat = "0.00";
            DigitToRound = 2;
            Interval = 10;
            Label = "Total Fat Free Mass:";
            // Same layout as the bone service: fat-free mass with weight, plus Height for the
            // compare lists, with only fat-free mass tracked.
            MetricTypes = [(byte)BodyMetricType.FatFreeMass, (byte)BodyMetricType.BodyWeight];
            CompareMetricTypes = [.. MetricTypes, (byte)BodyMetricType.Height];
            GoalMetricTypes = [.. MetricTypes];
            TrackMetricTypes = [(byte)BodyMetricType.FatFreeMass];

        }

        /// <summary>
        /// Unlike the bone history, each entry is a full wheel model from GetMetricWheel, carrying
        /// the reading date and the previous visit's fat-free mass. The same skip rule applies when
        /// mass or weight is missing.
        /// </summary>
        public List<T> GetIndexData<T>(List<Reading> readings) where T : class
        {
            List<BaseMeasurementWheelModel> response = [];

            for (var i = 0; i < readings.Count; i++)
            {
                var reading = readings[i];
                // The last element is the oldest visit, so it has no previous value.
                var isLast = i + 1 == readings.Count;
                var massMeasure = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.FatFreeMass)?.BodyMetricValue;
                float? previousMassMeasurement = isLast ? null : readings[i + 1].Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.FatFreeMass)?.BodyMetricValue;
                var weightMeasure = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.BodyWeight)?.BodyMetricValue;
                if (massMeasure != null && weightMeasure != null)
                {
                    // Age is set on every request here because GetMetricWheel casts request.Age to
                    // int for the generator.
                    response.Add(GetMetricWheel(new WheelRequestModel()
                    {
                        Age = GlobalMetricShared.Age,
                        MetricValue = (float)massMeasure,
                        Weight = (float)weightMeasure,
                        CreatedDate = reading.CreatedDate,
                        PreviousMetricValue = previousMassMeasurement,
                    }));
                }
            }
            return [.. response.OrderBy(m => m.Date).Cast<T>()];
        }


        public BaseMeasurementWheelModel GetMetricWheel(WheelRequestModel request)
        {
            // Here the derived percentage, not the weight, drives the generator, together with age
            // and mass.
            request.Percentage = MeasurementHelper.GetMetricPercentage(request.Weight, request.MetricValue);
            _wheelGenerator.Age = (int)request.Age;
            _wheelGenerator.Gender = GlobalMetricShared.Gender;
            _wheelGenerator.Mass = request.MetricValue;
            _wheelGenerator.Percentage = (float)request.Percentage;
            _wheelGenerator.UnitFormula = GlobalMetricShared.UnitFormula;
            return MetricWheel(_wheelGenerator, request);
        }

        /// <summary>
        /// Completed goals without a secondary metric value are removed. Iterating a ToList copy makes
        /// that removal safe during the loop.
        /// </summary>
        public GoalViewModel GetGoalViewModel(Reading latestReading, List<Goal> goals)
        {

            // The lookups dereference without a null check, so the latest reading must contain
            // both weight and fat-free mass.
            var lean = GetMetricWheel(new()
            {
                Age = GlobalMetricShared.Age,
                Weight = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.BodyWeight).BodyMetricValue,
                MetricValue = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.FatFreeMass).BodyMetricValue,
            });

            var result = SetGoalBase(goals, lean);
            result.WheelLabel = "Fat Free";
            foreach (var goal in result.CompletedGoals.ToList())
            {
                if (goal.Goal.SecondaryMetricValue != null)
                {
                    // The secondary metric value is passed as the weight, so the target wheel is
                    // computed against that stored value.
                    var goalWheel = GetMetricWheel(new()
                    {
                        Age = GlobalMetricShared.Age,
                        MetricValue = goal.Goal.TargetValue,
                        Weight = goal.Goal.SecondaryMetricValue,
                    });
                    goal.WheelProperties = goalWheel.Properties;
                }
                else
                {
                    result.CompletedGoals.Remove(goal);
                }
            }
            return result;
        }
        public CompareViewModel GetCompareViewModel(Reading latestReading)
        {
            var height = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.Height)?.BodyMetricValue ?? 0;
            return new CompareViewModel()
            {
                Age = GlobalMetricShared.Age,
                Height = height,
                Latest = GetMetricWheel(new WheelRequestModel()
                {
                    Age = GlobalMetricShared.Age,
                    MetricValue = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.FatFreeMass).BodyMetricValue,
                    Weight = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.BodyWeight).BodyMetricValue,
                })

            };
        }
        /// <summary>
        /// Returns null unless both the fat-free mass and weight averages are present. The given
        /// age is forwarded into the request, since this generator takes age.
        /// </summary>
        public BaseMeasurementWheelModel GetCompareWheel(List<Tuple<byte, float>> averages, int age, float height)
        {
            var massAverage = averages.FirstOrDefault(m => m.Item1 == (byte)BodyMetricType.FatFreeMass);
            var weightAverage = averages.FirstOrDefault(m => m.Item1 == (byte)BodyMetricType.BodyWeight);
            if (massAverage == null || weightAverage == null)
            {
                return null;
            }
            return GetMetricWheel(new WheelRequestModel() { Weight = weightAverage.Item2, MetricValue = massAverage.Item2, Age = age });
        }



    }
}
