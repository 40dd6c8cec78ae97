/*
 * Declares a metric service. It holds unit and display settings: label, unit names and symbol,
 * decimal format, rounding digits and interval. It converts a raw value to its unit as text, as a
 * number or as a goal value. It keeps byte-coded metric type lists for the general, goal, compare
 * and track views; MetricTypes is read-only. It also builds index data, wheel, goal, compare and
 * track models from readings, goals or averages.
 */
using System;
using System.Collections.Generic;

namespace bravivan.shared.metric;

public interface IBaseMetricService
{
    string Label { get; set; }
    string InUnitName { get; set; }
    string InUnitNameLocalisation { get; set; }
    string UnitSymbol { get; set; }
    string UnitName { get; set; }
    string DecimalFormat { get; set; }
    int DigitToRound { get; set; }
    int Interval { get; set; }
    string GetValueInUnitAsStr(float value);
    float GetValueInUnit(float value);
    float GetValueInUnitForGoal(float value);
    List<byte> MetricTypes { get; }
    List<byte> GoalMetricTypes { get; set; }
    List<byte> CompareMetricTypes { get; set; }
    List<byte> TrackMetricTypes { get; set; }

    List<T> GetIndexData<T>(List<Reading> readings) where T : class;
    BaseMeasurementWheelModel GetMetricWheel(WheelRequestModel request);
    GoalViewModel GetGoalViewModel(Reading latestReading, List<Goal> goals);
    CompareViewModel GetCompareViewModel(Reading latestReading);
    BaseMeasurementWheelModel GetCompareWheel(List<Tuple<byte, float>> averages, int age, float height);

    TrackViewModel GetTrackViewModel(List<Reading> readings, int maxYear, int minYear, int currentYear);
}
