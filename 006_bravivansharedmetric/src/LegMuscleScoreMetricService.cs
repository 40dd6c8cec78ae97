/*
 * Produces leg muscle score wheels: the index rows, the goal view and the compare wheels all go
 * through GetMetricWheel. GetMetricWheel loads age, gender and the score into the single shared
 * _wheelGenerator and then calls the base MetricWheel. No weight or percentage is involved, so a
 * wheel needs only a score and an age.
 */
using System;
using bravivan.shared.constant.enums;
using System.Collections.Generic;
using System.Linq;

namespace bravivan.shared.metric
{
    public interface ILegMuscleScoreMetricService : IBaseMetricService
    {
    }

    public class LegMuscleScoreMetricService : BaseMetricService, ILegMuscleScoreMetricService
    {
        private readonly ILegMuscleScoreWheelGenerator _wheelGenerator;

        public LegMuscleScoreMetricService()
        {
            _wheelGenerator = new LegMuscleScoreWheelGenerator();
            Interval = 7;
            InUnitName = "Score";
            InUnitNameLocalisation = "shared.score";
            Label = "Leg Muscle Score:";

            MetricTypes = new byte[]
            {
                (byte)BodyMetricType.LegMuscleScore
            }.ToList();

            CompareMetricTypes = new byte[]
            {
                (byte)BodyMetricType.LegMuscleScore,
                (byte)BodyMetricType.Height
            }.ToList();

            // GoalMetricTypes is the same List instance as MetricTypes, not a copy, so adding to
            // or removing from either list changes both.
            GoalMetricTypes = MetricTypes;

            TrackMetricTypes = new byte[]
            {
                (byte)BodyMetricType.LegMuscleScore
            }.ToList();
        }

        /// <summary>
        /// Readings without a LegMuscleScore are skipped. The next element in the list supplies
        /// PreviousMetricValue, so the input is read newest first, and a neighbour lacking a score
        /// leaves that value null. The wheels are then sorted by Date ascending, and T must be
        /// castable from BaseMeasurementWheelModel or Cast throws.
        /// </summary>
        public List<T> GetIndexData<T>(List<Reading> readings) where T : class
        {
            var list = new List<BaseMeasurementWheelModel>();
            for (int i = 0; i < readings.Count(); i++)
            {
                var reading = readings[i];
                bool isLast = i + 1 == readings.Count();
                var measurement = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.LegMuscleScore)?.BodyMetricValue;
                float? previousMeasurement = !isLast ? readings[i + 1].Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.LegMuscleScore)?.BodyMetricValue : null;

                if (!measurement.HasValue) continue;
                list.Add(GetMetricWheel(new WheelRequestModel
                {
                    Age = GlobalMetricShared.Age,
                    MetricValue = measurement.Value,
                    CreatedDate = reading.CreatedDate,
                    PreviousMetricValue = previousMeasurement,
                }));
            }

            return list.OrderBy(m => m.Date).Cast<T>().ToList();
        }

        /// <summary>
        /// request.Age must be set, or .Value throws. Gender always comes from GlobalMetricShared,
        /// and the generator keeps these values until the next call overwrites them.
        /// </summary>
        public BaseMeasurementWheelModel GetMetricWheel(WheelRequestModel request)
        {
            _wheelGenerator.Age = request.Age.Value;
            _wheelGenerator.Gender = GlobalMetricShared.Gender;
            _wheelGenerator.MetricValue = request.MetricValue;
            return MetricWheel(_wheelGenerator, request);
        }


        /// <summary>
        /// The latest reading must contain a LegMuscleScore, or the member access throws.
        /// </summary>
        public GoalViewModel GetGoalViewModel(Reading latestReading, List<Goal> goals)
        {
            var latest = GetMetricWheel(new WheelRequestModel
            {
                Age = GlobalMetricShared.Age,
                MetricValue = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.LegMuscleScore).BodyMetricValue
            });

            var result = SetGoalBase(goals, latest);
            result.WheelLabel = "";
            // CompletedGoals is enumerated directly because nothing is removed from it. Each
            // goal's wheel is rebuilt from its TargetValue alone, and only the wheel's Properties
            // are kept.
            foreach (var item in result.CompletedGoals)
            {
                var progressInBase = GetMetricWheel(new WheelRequestModel
                {
                    Age = GlobalMetricShared.Age,
                    MetricValue = item.Goal.TargetValue
                });
                item.WheelProperties = progressInBase.Properties;
            }

            return result;
        }

        /// <summary>
        /// The latest reading must contain LegMuscleScore; a missing Height gives 0.
        /// </summary>
        public CompareViewModel GetCompareViewModel(Reading latestReading)
        {
            var height = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.Height)?.BodyMetricValue ?? 0;
            return new CompareViewModel
            {
                Age = GlobalMetricShared.Age,
                Height = height,
                Latest = GetMetricWheel(new WheelRequestModel
                {
                    MetricValue = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.LegMuscleScore).BodyMetricValue,
                    Age = GlobalMetricShared.Age,
                })
            };
        }

        /// <summary>
        /// Returns null when the averages hold no LegMuscleScore pair. Otherwise the first matching
        /// pair is used, and the age passed in, not GlobalMetricShared.Age, feeds the wheel.
        /// </summary>
        public BaseMeasurementWheelModel GetCompareWheel(List<Tuple<byte, float>> averages, int age, float height)
        {
            var measurement = averages.FirstOrDefault(m => m.Item1 == (byte)BodyMetricType.LegMuscleScore);
            if (measurement == null) return null;

            return GetMetricWheel(new WheelRequestModel
            {
                MetricValue = measurement.Item2,
                Age = age
            });
        }
    }
}
