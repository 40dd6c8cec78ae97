/*
 * Builds weight views by passing body weight and height through one shared BMIWheelGenerator.
 * GetIndexData turns readings that have both measurements into wheel models. The goal and compare
 * views also build their wheels through GetMetricWheel. That method reads request.Height, so every
 * caller must supply a height.
 */
using bravivan.shared.constant.enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace bravivan.shared.metric
{
    public interface IWeightMetricService : IBaseMetricService
    {
    }

    public class WeightMetricService : BaseMetricService, IWeightMetricService
    {
        /// <summary>
        /// One generator instance is reused and overwritten on each GetMetricWheel call, so two
        /// overlapping calls on one service would mix their inputs.
        /// </summary>
        private readonly IWheelGeneratorHeight _wheelGenerator;
        public WeightMetricService()
        {
            _wheelGenerator = new BMIWheelGenerator(new BMICalculator());
            UnitFormula = GlobalMetricShared.UnitFormula;
            UnitSymbol = GlobalMetricShared.UnitSymbol;
            UnitName = GlobalMetricShared.UnitName;
            InUnitName = $"In {GlobalMetricShared.UnitName}";
            InUnitNameLocalisation = $"shared.in.{GlobalMetricShared.UnitName}";
            DecimalFormat = "0.00";
            DigitToRound = 2;
            Interval = 10;
            Label = "Total Weight";

            MetricTypes = new() { (byte)BodyMetricType.Height,
                                  (byte)BodyMetricType.BodyWeight   };
            // All three properties point to the same list instance, so changing one list changes
            // the others too.
            CompareMetricTypes = MetricTypes;
            GoalMetricTypes = MetricTypes;

            TrackMetricTypes = new() { (byte)BodyMetricType.BodyWeight };

        }

        public List<T> GetIndexData<T>(List<Reading> readings) where T : class
        {
            var metrics = new List<BaseMeasurementWheelModel>();
            for (var i = 0; i < readings.Count; i++)
            {
                var reading = readings[i];
                // Each reading's previous weight comes from readings[i + 1], so the input is
                // expected newest first, and the last element gets a null previous weight.
                var isLastIndex = i + 1 == readings.Count;
                var weight = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.BodyWeight)?.BodyMetricValue;
                var previousWeight = isLastIndex ? null : readings[i + 1].Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.BodyWeight)?.BodyMetricValue;
                var height = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.Height)?.BodyMetricValue;
                // Readings lacking either weight or height are skipped. The next row's previous
                // weight is still read from the adjacent list element, even when that element was
                // skipped here.
                if (weight != null && height != null)
                {
                    metrics.Add(GetMetricWheel(new WheelRequestModel { MetricValue = weight.Value, Height = height.Value, CreatedDate = reading.CreatedDate, PreviousMetricValue = previousWeight }));
                }
            }
            // Results are sorted by the Date of each returned model, oldest first.
            return metrics.OrderBy(m => m.Date).Cast<T>().ToList();
        }

        public BaseMeasurementWheelModel GetMetricWheel(WheelRequestModel request)
        {
            _wheelGenerator.Weight = request.MetricValue;
            // Height is nullable on the request and is read with .Value, so a request without a
            // height throws here.
            _wheelGenerator.Height = request.Height.Value;
            _wheelGenerator.UnitFormula = UnitFormula;
            return MetricWheel(_wheelGenerator, request);
        }
        public GoalViewModel GetGoalViewModel(Reading latestReading, List<Goal> goals)
        {
            // Height falls back to 0 when the latest reading has none, so the wheel is still
            // built. Body weight, however, must be present or the lookup throws.
            var latestReadingData = GetMetricWheel(new WheelRequestModel()
            {
                MetricValue = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.BodyWeight).BodyMetricValue,
                Height = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.Height)?.BodyMetricValue ?? 0,
            });
            var goalModel = SetGoalBase(goals, latestReadingData);
            goalModel.WheelLabel = "Weight";
            // Iterates over a copy so that goals can be removed from CompletedGoals inside the
            // loop.
            foreach (var completedGoal in goalModel.CompletedGoals.ToList())
            {
                if (completedGoal.Goal.SecondaryMetricValue.HasValue)
                {
                    // For weight goals, SecondaryMetricValue is supplied as the height for the
                    // goal wheel.
                    var wheel = GetMetricWheel(new WheelRequestModel
                    {
                        MetricValue = completedGoal.Goal.TargetValue,
                        Height = completedGoal.Goal.SecondaryMetricValue
                    });
                    completedGoal.WheelProperties = wheel.Properties;
                }
                else
                {
                    // Goals without a SecondaryMetricValue are dropped, because without a height
                    // no wheel can be built for them.
                    goalModel.CompletedGoals.Remove(completedGoal);
                }
            }
            return goalModel;
        }
        public CompareViewModel GetCompareViewModel(Reading latestReading)
        {
            // When no height is present, 0 is used for both the view and the wheel.
            var height = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.Height)?.BodyMetricValue ?? 0;
            return new CompareViewModel
            {
                Age = GlobalMetricShared.Age,
                Height = height,
                Latest = GetMetricWheel(new WheelRequestModel
                {
                    MetricValue = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.BodyWeight).BodyMetricValue,
                    Height = height
                })
            };
        }

        /// <summary>
        /// Uses the caller's height together with the averaged weight, and returns null when no
        /// weight average is present.
        /// </summary>
        public BaseMeasurementWheelModel GetCompareWheel(List<Tuple<byte, float>> averages, int age, float height)
        {
            var weight = averages.FirstOrDefault(m => m.Item1 == (byte)BodyMetricType.BodyWeight);
            if (weight == null)
            {
                return null;
            }
            return GetMetricWheel(new WheelRequestModel
            {
                MetricValue = weight.Item2,
                Height = height
            });
        }
    }
}
