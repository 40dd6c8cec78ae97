/*
 * Builds water-mass views from readings: per-reading table rows, a wheel, goals and comparisons.
 * The constructor fixes the unit settings and the measurement types each view uses. GetIndexData
 * turns readings into WaterModel rows with changes against the following list element.
 * GetMetricWheel works out the water share of body weight and passes it through one shared
 * WaterWheelGenerator, and the goal and compare views both build their wheels through
 * GetMetricWheel.
 */
using bravivan.shared.constant.enums;
using System;
using System.Collections.Generic;
using System.Linq;


namespace bravivan.shared.metric
{
    public interface IWaterMassMetricService : IBaseMetricService
    {
    }

    public class WaterMassMetricService : BaseMetricService, IWaterMassMetricService
    {
        /// <summary>
        /// One generator instance serves every GetMetricWheel call. Its properties are overwritten
        /// each time, so two overlapping calls on the same service would mix their inputs.
        /// </summary>
        private readonly IWheelGeneratorPercentage _wheelGenerator;
        public WaterMassMetricService()
        {
            // Unit settings are read from GlobalMetricShared once, here. Reassigning those globals
            // later does not update an existing service.
            _wheelGenerator = new WaterWheelGenerator();
            UnitFormula = GlobalMetricShared.UnitFormula;
            UnitSymbol = GlobalMetricShared.UnitSymbol;
            UnitName = GlobalMetricShared.UnitName;
            InUnitName = $"In {GlobalMetricShared.UnitName}";
            InUnitNameLocalisation = $"shared.in.{GlobalMetricShared.UnitName}";
            DecimalFormat = "0.00";
            DigitToRound = 2;
            Interval = 7;
            Label = "Water Mass:";

            // These are the four measurement types GetIndexData reads from each reading.
            MetricTypes = new() { (byte)BodyMetricType.ExtraCellularWaterMass,
                                  (byte)BodyMetricType.IntraCellularWaterMass,
                                  (byte)BodyMetricType.WaterMass,
                                  (byte)BodyMetricType.BodyWeight
                                };

            // Height is listed for comparison because GetCompareViewModel reads it. It is not used
            // in the wheel itself.
            CompareMetricTypes = new() { (byte)BodyMetricType.WaterMass,
                                          (byte)BodyMetricType.BodyWeight,
                                          (byte)BodyMetricType.Height };
            GoalMetricTypes = new(){ (byte)BodyMetricType.WaterMass,
                                      (byte)BodyMetricType.BodyWeight };

            TrackMetricTypes = new() { (byte)BodyMetricType.WaterMass };

        }

        /// <summary>
        /// Each row's Previous* values come from readings[i + 1], so the input is expected newest
        /// first, and the last element gets null Previous* values. Every reading yields a row even
        /// when its measurements are missing, in which case the matching fields are null.
        /// </summary>
        public List<T> GetIndexData<T>(List<Reading> readings) where T : class
        {
            var metrics = new List<WaterModel>();
            for (var i = 0; i < readings.Count(); i++)
            {
                var reading = readings[i];
                var isLastIndex = i + 1 == readings.Count();
                var bodyweight = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.BodyWeight)?.BodyMetricValue;
                var mass = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.WaterMass)?.BodyMetricValue;
                // Taken once and reused for both PreviousWaterMass and the WaterMassChange
                // calculation.
                var previousWaterMass = isLastIndex ? null : readings[i + 1].Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.WaterMass)?.BodyMetricValue;
                var waterModel = new WaterModel
                {
                    ExtraCellularWaterMass = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.ExtraCellularWaterMass)?.BodyMetricValue,
                    IntraCellularWaterMass = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.IntraCellularWaterMass)?.BodyMetricValue,
                    WaterMass = mass,
                    PreviousExtraCellularWaterMass = isLastIndex ? null : readings[i + 1].Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.ExtraCellularWaterMass)?.BodyMetricValue,
                    PreviousIntraCellularWaterMass = isLastIndex ? null : readings[i + 1].Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.IntraCellularWaterMass)?.BodyMetricValue,
                    PreviousWaterMass = previousWaterMass,
                    WaterPercentage = MeasurementHelper.GetMetricPercentage(bodyweight, mass),
                    Date = reading.CreatedDate
                };
                // The cellular percentages use the ECW + ICW total as the whole, with the same
                // argument order as WaterPercentage (whole first, part second). If either mass is
                // null, the nullable sum is null.
                waterModel.ExtraCellularWaterPercentage = MeasurementHelper.GetMetricPercentage(waterModel.ExtraCellularWaterMass + waterModel.IntraCellularWaterMass, waterModel.ExtraCellularWaterMass);
                waterModel.IntraCellularWaterPercentage = MeasurementHelper.GetMetricPercentage(waterModel.ExtraCellularWaterMass + waterModel.IntraCellularWaterMass, waterModel.IntraCellularWaterMass);
                // GetMetricChange takes the previous value first and the current value second.
                waterModel.ExtraCellularWaterChange = MeasurementHelper.GetMetricChange(waterModel.PreviousExtraCellularWaterMass, waterModel.ExtraCellularWaterMass);
                waterModel.IntraCellularWaterChange = MeasurementHelper.GetMetricChange(waterModel.PreviousIntraCellularWaterMass, waterModel.IntraCellularWaterMass);
                waterModel.WaterMassChange = MeasurementHelper.GetMetricChange(waterModel.PreviousWaterMass, waterModel.WaterMass);
                waterModel.ExtraCellularWaterMassAsStr = GetLabel(waterModel.ExtraCellularWaterMass);
                waterModel.IntraCellularWaterMassAsStr = GetLabel(waterModel.IntraCellularWaterMass);
                waterModel.WaterMassAsStr = GetLabel(waterModel.WaterMass);
                waterModel.WaterMassChangeAsStr = GetLabel(waterModel.WaterMassChange);
                waterModel.ExtraCellularWaterMassChangeAsStr = GetLabel(waterModel.ExtraCellularWaterChange);
                waterModel.IntraCellularWaterMassChangeAsStr = GetLabel(waterModel.IntraCellularWaterChange);
                // Unlike the two cellular percentages below, this string gets no "%" suffix.
                waterModel.WaterPercentageAsStr = waterModel.WaterPercentage.ToString("0.0");
                waterModel.IntraCellularWaterPercentageAsStr = waterModel.IntraCellularWaterPercentage.ToString("0.0") + "%";
                waterModel.ExtraCellularWaterPercentageAsStr = waterModel.ExtraCellularWaterPercentage.ToString("0.0") + "%";
                // An arrow is set only for a strictly positive or negative change. A zero or null
                // change leaves the image unset, and the total water change gets no image at all.
                if (waterModel.ExtraCellularWaterChange.HasValue && waterModel.ExtraCellularWaterChange.Value > 0)
                {
                    waterModel.ExtraCellularWaterChangeImage = "up-arw.png";
                }
                else if (waterModel.ExtraCellularWaterChange.HasValue && waterModel.ExtraCellularWaterChange.Value < 0)
                {
                    waterModel.ExtraCellularWaterChangeImage = "down-arw.png";
                }
                if (waterModel.IntraCellularWaterChange.HasValue && waterModel.IntraCellularWaterChange.Value > 0)
                {
                    waterModel.IntraCellularWaterChangeImage = "up-arw.png";
                }
                else if (waterModel.IntraCellularWaterChange.HasValue && waterModel.IntraCellularWaterChange.Value < 0)
                {
                    waterModel.IntraCellularWaterChangeImage = "down-arw.png";
                }
                // Formats the date as day-month-year with a 24-hour time, for example "05-Mar-2024
                // 14:30".
                waterModel.DateAsStr = waterModel.Date.ToString("dd-MMM-yyyy HH:mm");
                metrics.Add(waterModel);
            }
            // Output is sorted oldest first, which reverses the expected newest-first input. The
            // cast to T requires T to be WaterModel or a type it can be cast to.
            return metrics.OrderBy(m => m.Date).Cast<T>().ToList();
        }

        public BaseMeasurementWheelModel GetMetricWheel(WheelRequestModel request)
        {
            // The water percentage is recomputed from Weight and MetricValue and written back into
            // the caller's request object before the generator is filled in.
            request.Percentage = MeasurementHelper.GetMetricPercentage(request.Weight, request.MetricValue);
            // Gender comes from GlobalMetricShared on every call, so a change there affects the
            // next wheel.
            _wheelGenerator.Gender = GlobalMetricShared.Gender;
            _wheelGenerator.Mass = request.MetricValue;
            _wheelGenerator.Percentage = request.Percentage.Value;
            _wheelGenerator.UnitFormula = UnitFormula;
            return MetricWheel(_wheelGenerator, request);
        }
        public GoalViewModel GetGoalViewModel(Reading latestReading, List<Goal> goals)
        {
            // The latest reading must contain both body weight and water mass. The lookups have no
            // null check, so a missing measurement throws.
            var latestReadingData = GetMetricWheel(new WheelRequestModel
            {
                Weight = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.BodyWeight).BodyMetricValue,
                MetricValue = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.WaterMass).BodyMetricValue,
            });
            var goalModel = SetGoalBase(goals, latestReadingData);
            goalModel.WheelLabel = "Water";
            // Iterates over a copy so that removing a goal from CompletedGoals does not disturb
            // the enumeration.
            foreach (var completedGoal in goalModel.CompletedGoals.ToList())
            {
                // For water goals, SecondaryMetricValue is passed as the weight for the goal
                // wheel. Goals without it are dropped from the completed list.
                if (completedGoal.Goal.SecondaryMetricValue.HasValue)
                {
                    var wheel = GetMetricWheel(new WheelRequestModel
                    {
                        MetricValue = completedGoal.Goal.TargetValue,
                        Weight = completedGoal.Goal.SecondaryMetricValue
                    });
                    completedGoal.WheelProperties = wheel.Properties;
                }
                else
                {
                    goalModel.CompletedGoals.Remove(completedGoal);
                }
            }
            return goalModel;
        }
        /// <summary>
        /// A reading without a height gives height 0.
        /// </summary>
        public CompareViewModel GetCompareViewModel(Reading latestReading)
        {
            // Height is used only for the CompareViewModel field. The water wheel depends on
            // weight and water mass alone.
            var height = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.Height)?.BodyMetricValue ?? 0;
            return new CompareViewModel
            {
                Age = GlobalMetricShared.Age,
                Height = height,
                Latest = GetMetricWheel(new WheelRequestModel
                {
                    Weight = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.BodyWeight).BodyMetricValue,
                    MetricValue = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.WaterMass).BodyMetricValue
                })
            };
        }

        /// <summary>
        /// Builds a wheel from averaged values rather than a single reading, reusing the same
        /// percentage path as GetMetricWheel.
        /// </summary>
        public BaseMeasurementWheelModel GetCompareWheel(List<Tuple<byte, float>> averages, int age, float height)
        {
            var water = averages.FirstOrDefault(m => m.Item1 == (byte)BodyMetricType.WaterMass);
            var weight = averages.FirstOrDefault(m => m.Item1 == (byte)BodyMetricType.BodyWeight);
            // Both averages are needed, because the wheel is driven by the water share of weight.
            // When either is missing the method returns null.
            if (water == null || weight == null)
            {
                return null;
            }
            return GetMetricWheel(new WheelRequestModel
            {
                Weight = weight.Item2,
                MetricValue = water.Item2
            });
        }
    }
}
