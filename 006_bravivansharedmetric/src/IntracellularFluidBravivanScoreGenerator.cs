/*
 * Scores the intracellular share of total body water from the intracellular and extracellular
 * water masses. The best result is at 60 percent. Unlike the other generators, GetScore adds no
 * metric item. It stores four values on the instance, and the overridden SetChangeFormatString
 * turns them into two items, extracellular first, then intracellular. So SetChangeFormatString has
 * to run after GetScore on the same reading, as BravivanScoreGenerator does.
 */
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric;

public class IntracellularFluidBravivanScoreGenerator : BaseScoreGenerator, IScoreGenerator
{
    /// <summary>
    /// After a successful GetScore these four values hold unit-converted masses. The previous
    /// values stay raw when GetScore returns early.
    /// </summary>
    public float? ExtraCellularWaterLast { get; set; }
    public float? IntraCellularWaterLast { get; set; }
    public float? ExtraCellularWaterPrevious { get; set; }
    public float? IntraCellularWaterPrevious { get; set; }
    public float UnitFormula { get; }

    public IntracellularFluidBravivanScoreGenerator(int sortIndex, float unitFormula, string unitSymbol) : base(
        sortIndex,
        "intracellular-fluid", "0.00", unitSymbol)
    {
        BodyMetricTypes.Add((byte)BodyMetricType.ExtraCellularWaterMass);
        BodyMetricTypes.Add((byte)BodyMetricType.IntraCellularWaterMass);
        UnitFormula = unitFormula;
    }

    public List<byte> GetBodyMetricTypes() => BodyMetricTypes;

    /// <summary>
    /// Always adds exactly two items, even when GetScore gave no score. In that case the last
    /// values are null, so both items get an empty LastValueStr and no change.
    /// </summary>
    public override void SetChangeFormatString()
    {
        var extraCellularWaterMetricItem = new BravivanScoreMetricItemModel
        {
            LastValueStr = ExtraCellularWaterLast?.ToString(UnitFormatter) ?? "",
        };
        if (ExtraCellularWaterLast != null && ExtraCellularWaterPrevious != null)
        {
            // The change is worked out from values that GetScore has already multiplied by
            // UnitFormula, so it is in the shown unit.
            extraCellularWaterMetricItem.Change = ExtraCellularWaterLast.Value - ExtraCellularWaterPrevious.Value;
            extraCellularWaterMetricItem.ChangeStr = ((ExtraCellularWaterLast.Value - ExtraCellularWaterPrevious.Value)
                .ToString(UnitFormatter)) ?? "";
        }

        BravivanScoreItem.MetricItems.Add(extraCellularWaterMetricItem);

        var intraCellularWaterMetricItem = new BravivanScoreMetricItemModel
        {
            LastValueStr = IntraCellularWaterLast?.ToString(UnitFormatter) ?? "",
        };
        if (IntraCellularWaterLast != null && IntraCellularWaterPrevious != null)
        {
            intraCellularWaterMetricItem.Change = IntraCellularWaterLast.Value - IntraCellularWaterPrevious.Value;
            intraCellularWaterMetricItem.ChangeStr = ((IntraCellularWaterLast.Value - IntraCellularWaterPrevious.Value)
                .ToString(UnitFormatter)) ?? "";
        }

        BravivanScoreItem.MetricItems.Add(intraCellularWaterMetricItem);
    }

    public BravivanScoreItemModel GetScore(List<BravivanScoreMeasurement> measurements, Guid? previousReadingId,
        Guid? lastReadingId)
    {
        // The instance serves every reading, so the last reading's values are cleared first.
        (ExtraCellularWaterLast, IntraCellularWaterLast) = (null, null);
        var intraCellularWaterLast =
            GetMetricValue(measurements, (byte)BodyMetricType.IntraCellularWaterMass, lastReadingId);
        // The previous values are stored raw here and converted only once scoring succeeds.
        IntraCellularWaterPrevious =
            GetMetricValue(measurements, (byte)BodyMetricType.IntraCellularWaterMass, previousReadingId);
        var extraCellularWaterLast =
            GetMetricValue(measurements, (byte)BodyMetricType.ExtraCellularWaterMass, lastReadingId);
        ExtraCellularWaterPrevious =
            GetMetricValue(measurements, (byte)BodyMetricType.ExtraCellularWaterMass, previousReadingId);
        if (intraCellularWaterLast == null || extraCellularWaterLast == null)
        {
            return BravivanScoreItem;
        }

        float proportion;
        // With p as the intracellular percentage of the total, values up to 60 give 2.5*(p-20). So
        // p = 60 gives 100, p = 40 gives 50 and p = 20 gives 0.
        if (MeasurementHelper.GetMetricPercentage(extraCellularWaterLast + intraCellularWaterLast,
                intraCellularWaterLast) <= 60)
        {
            proportion = 2.5f * (MeasurementHelper.GetMetricPercentage(extraCellularWaterLast + intraCellularWaterLast,
                                     intraCellularWaterLast) -
                                 20);
        }
        else
        {
            // Above 60 the score falls linearly to 0 at 100: p = 70 gives 100 - 100*10/40 = 75.
            proportion = 100 -
                         100 * ((MeasurementHelper.GetMetricPercentage(
                                     extraCellularWaterLast + intraCellularWaterLast,
                                     intraCellularWaterLast) -
                                 60) / 40);
        }

        // The score comes from the raw masses. The UnitFormula conversion below affects only the
        // stored values shown later.
        BravivanScoreItem.Score = (int)float.Round(proportion);
        ExtraCellularWaterLast = extraCellularWaterLast.Value * UnitFormula;
        IntraCellularWaterLast = intraCellularWaterLast.Value * UnitFormula;
        // A null previous value stays null after the multiplication.
        IntraCellularWaterPrevious = IntraCellularWaterPrevious * UnitFormula;
        ExtraCellularWaterPrevious = ExtraCellularWaterPrevious * UnitFormula;
        return BravivanScoreItem;
    }
}
