/*
 * Turns up to seven phase-angle measurements from a reading into one score by averaging the
 * non-zero magnitudes and scaling so that an average of 12 gives 100. The constructor registers
 * the seven metric types, and GetScore reads each of them for the last and the previous reading
 * through GetMetricValue. It then writes the score and a single metric item, holding the last and
 * previous averages, into BravivanScoreItem. When a required last value is missing, or every value
 * is zero, it returns BravivanScoreItem without a score or metric item.
 */
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric;

/// <summary>
/// Represents a PhaseAngleBravivanScoreGenerator object.
/// </summary>
public class PhaseAngleBravivanScoreGenerator : BaseScoreGenerator, IScoreGenerator
{
    /// <summary>
    /// Represents a PhaseAngleBravivanScoreGenerator object.
    /// </summary>
    public PhaseAngleBravivanScoreGenerator(int sortIndex) : base(sortIndex, "phase-angle", "0.0")
    {
        // The seven types registered here are the same seven that GetScore reads, for both the
        // last and the previous reading.
        BodyMetricTypes.Add((byte)BodyMetricType.PhaseAngleRightArm);
        BodyMetricTypes.Add((byte)BodyMetricType.PhaseAngleLeftArm);
        BodyMetricTypes.Add((byte)BodyMetricType.PhaseAngleRightLeg);
        BodyMetricTypes.Add((byte)BodyMetricType.PhaseAngleLeftLeg);
        BodyMetricTypes.Add((byte)BodyMetricType.PhaseAngleLeftLegLeftArm);
        BodyMetricTypes.Add((byte)BodyMetricType.PhaseAngleRightLegRightArm);
        BodyMetricTypes.Add((byte)BodyMetricType.PhaseAngleRightLegLeftLeg);
    }

    /// <summary>
    /// Gets the body metric types.
    /// </summary>
    /// <returns>The body metric types.</returns>
    public List<byte> GetBodyMetricTypes()
    {
        // Returns the list object itself, so anything a caller adds to it changes this generator's
        // set of types.
        return BodyMetricTypes;
    }

    /// <summary>
    /// Retrieves the score based on measurements, previous reading id, and last reading id.
    /// </summary>
    /// <param name="measurements">The list of measurements.</param>
    /// <param name="previousReadingId">The previous reading id.</param>
    /// <param name="lastReadingId">The last reading id.</param>
    /// <returns>The score item model.</returns>
    public BravivanScoreItemModel GetScore(List<BravivanScoreMeasurement> measurements, Guid? previousReadingId, Guid? lastReadingId)
    {

        // The last reading's values, one per registered type. PhaseAngleRightLegRightArm is the
        // only one that may be missing, because the null check below leaves it out.
        float? right_arm_phase_angle = GetMetricValue(measurements, (byte)BodyMetricType.PhaseAngleRightArm, lastReadingId);
        float? left_arm_phase_angle = GetMetricValue(measurements, (byte)BodyMetricType.PhaseAngleLeftArm, lastReadingId);
        float? right_leg_phase_angle = GetMetricValue(measurements, (byte)BodyMetricType.PhaseAngleRightLeg, lastReadingId);
        float? left_leg_phase_angle = GetMetricValue(measurements, (byte)BodyMetricType.PhaseAngleLeftLeg, lastReadingId);
        float? right_trunk_phase_angle = GetMetricValue(measurements, (byte)BodyMetricType.PhaseAngleLeftLegLeftArm, lastReadingId);
        float? left_trunk_phase_angle = GetMetricValue(measurements, (byte)BodyMetricType.PhaseAngleRightLegRightArm, lastReadingId);
        float? phase_angle = GetMetricValue(measurements, (byte)BodyMetricType.PhaseAngleRightLegLeftLeg, lastReadingId);


        // The same seven types read for the previous reading. Missing values here do not stop the
        // score.
        float? previous_right_arm_phase_angle = GetMetricValue(measurements, (byte)BodyMetricType.PhaseAngleRightArm, previousReadingId);
        float? previous_left_arm_phase_angle = GetMetricValue(measurements, (byte)BodyMetricType.PhaseAngleLeftArm, previousReadingId);
        float? previous_right_leg_phase_angle = GetMetricValue(measurements, (byte)BodyMetricType.PhaseAngleRightLeg, previousReadingId);
        float? previous_left_leg_phase_angle = GetMetricValue(measurements, (byte)BodyMetricType.PhaseAngleLeftLeg, previousReadingId);
        float? previous_right_trunk_phase_angle = GetMetricValue(measurements, (byte)BodyMetricType.PhaseAngleLeftLegLeftArm, previousReadingId);
        float? previous_left_trunk_phase_angle = GetMetricValue(measurements, (byte)BodyMetricType.PhaseAngleRightLegRightArm, previousReadingId);
        float? previous_phase_angle = GetMetricValue(measurements, (byte)BodyMetricType.PhaseAngleRightLegLeftLeg, previousReadingId);

        if (right_arm_phase_angle == null ||
           left_arm_phase_angle == null ||
           right_leg_phase_angle == null ||
           left_leg_phase_angle == null ||
           right_trunk_phase_angle == null ||
           phase_angle == null)
        {
            return BravivanScoreItem;
        }

        // Only magnitudes are averaged, so a negative reading adds to the sum like a positive one.
        // A missing left_trunk_phase_angle becomes 0 here.
        right_arm_phase_angle = Math.Abs(right_arm_phase_angle ?? 0);
        left_arm_phase_angle = Math.Abs(left_arm_phase_angle ?? 0);
        right_leg_phase_angle = Math.Abs(right_leg_phase_angle ?? 0);
        left_leg_phase_angle = Math.Abs(left_leg_phase_angle ?? 0);
        right_trunk_phase_angle = Math.Abs(right_trunk_phase_angle ?? 0);
        left_trunk_phase_angle = Math.Abs(left_trunk_phase_angle ?? 0);
        phase_angle = Math.Abs(phase_angle ?? 0);

        // A missing previous value becomes 0, so it is left out of previousCount further down.
        previous_right_arm_phase_angle = Math.Abs(previous_right_arm_phase_angle ?? 0);
        previous_left_arm_phase_angle = Math.Abs(previous_left_arm_phase_angle ?? 0);
        previous_right_leg_phase_angle = Math.Abs(previous_right_leg_phase_angle ?? 0);
        previous_left_leg_phase_angle = Math.Abs(previous_left_leg_phase_angle ?? 0);
        previous_right_trunk_phase_angle = Math.Abs(previous_right_trunk_phase_angle ?? 0);
        previous_left_trunk_phase_angle = Math.Abs(previous_left_trunk_phase_angle ?? 0);
        previous_phase_angle = Math.Abs(previous_phase_angle ?? 0);

        // A zero or missing left trunk value copies the right trunk value, so the average still
        // draws on seven inputs.
        if (left_trunk_phase_angle == 0)
        {
            left_trunk_phase_angle = right_trunk_phase_angle;
        }

        if (previous_left_trunk_phase_angle == 0)
        {
            previous_left_trunk_phase_angle = previous_right_trunk_phase_angle;
        }

        if (right_arm_phase_angle == null ||
           left_arm_phase_angle == null ||
           right_leg_phase_angle == null ||
           left_leg_phase_angle == null ||
           right_trunk_phase_angle == null ||
           left_trunk_phase_angle == null ||
           phase_angle == null)
        {
            return BravivanScoreItem;
        }
        // Only non-zero values count. Zeros add nothing to the sum, so they do not pull the
        // average down.
        var count = 0;
        if (right_arm_phase_angle != 0) count++;
        if (left_arm_phase_angle != 0) count++;
        if (right_leg_phase_angle != 0) count++;
        if (left_leg_phase_angle != 0) count++;
        if (right_trunk_phase_angle != 0) count++;
        if (left_trunk_phase_angle != 0) count++;
        if (phase_angle != 0) count++;

        // Every value being zero would make the average 0/0, so the method returns without a
        // score.
        if (count == 0)
        {
            return BravivanScoreItem;
        }

        // Example: 6, 6, 6, 6, 6, a left trunk of 0 replaced by 6, and 6 gives 42 / 7 = 6.
        var lastReadingValue = (right_arm_phase_angle + left_arm_phase_angle + right_leg_phase_angle + left_leg_phase_angle + right_trunk_phase_angle + left_trunk_phase_angle + phase_angle) / count;

        // Scales against 12, so an average of 6 gives 50 and 7.2 gives 60. Nothing caps the result
        // at 100.
        var scoreCalculated = (lastReadingValue.Value / 12) * 100;
        BravivanScoreItem.MetricItems.Add(new BravivanScoreMetricItemModel { LastValue = lastReadingValue.Value });
        // float.Round rounds halves to even by default, so 50.5 becomes 50 and 49.5 becomes 50.
        BravivanScoreItem.Score = (int)(float.Round(scoreCalculated));

        if (previous_right_arm_phase_angle != null
            && previous_left_arm_phase_angle != null
            && previous_right_leg_phase_angle != null
            && previous_left_leg_phase_angle != null
            && previous_right_trunk_phase_angle != null
            && previous_left_trunk_phase_angle != null
            && previous_phase_angle != null)
        {
            // Divided by the previous reading's own count of non-zero values.
            float?[] previousAngles = [previous_right_arm_phase_angle, previous_left_arm_phase_angle, previous_right_leg_phase_angle, previous_left_leg_phase_angle, previous_right_trunk_phase_angle, previous_left_trunk_phase_angle, previous_phase_angle];
            // Math.Max keeps the divisor at least 1 when every previous value is zero.
            var previousCount = Math.Max(1, previousAngles.Count(a => a != 0));
            var previousReadingValue = previousAngles.Aggregate((sum, angle) => sum + angle) / previousCount;

            // MetricItems[0] exists here because the item was added just above, before this
            // branch.
            BravivanScoreItem.MetricItems[0].PreviousValue = previousReadingValue;
        }
        // A previous average of 0 means no usable previous reading, so it is shown as missing
        // rather than as a zero.
        if (BravivanScoreItem.MetricItems[0].PreviousValue == 0)
        {
            BravivanScoreItem.MetricItems[0].PreviousValue = null;
        }

        return BravivanScoreItem;
    }
}
