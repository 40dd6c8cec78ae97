/*
 * Gives each kind of body measurement a fixed byte code: age and height, composition masses and
 * scores, per-limb fat and muscle, phase angles, trunk impedance, blood pressure and a summary
 * score.
 */
namespace bravivan.shared.constant.enums
{
    /// <summary>
    /// Numbers are explicit and non-contiguous and fit in a byte, so never renumber existing
    /// members; BravivanScore sits at the byte maximum.
    /// </summary>
    public enum BodyMetricType : byte
    {
        /// <summary>
        /// Declaration order differs from numeric order, and Enum.GetValues sorts by value, so
        /// BodyWeight (1) comes before Age (18) and Height (25).
        /// </summary>
        Age = 18,
        Height = 25,
        BodyWeight = 1,
        FatPercentage = 2,
        FatMass = 3,
        FatFreeMass = 4,
        MuscleMass = 5,
        MuscleScore = 6,
        BoneMass = 7,
        WaterMass = 8,
        BodyMassIndex = 10,
        VisceralFatRating = 12,
        BasalMetabolicRatekJ = 13,
        BmrScore = 14,
        MetabolicAge = 15,
        LegMuscleScore = 30,
        IntraCellularWaterMass = 42,
        ExtraCellularWaterMass = 40,
        TrunkFatMass = 46,
        TrunkMuscleMass = 49,
        LeftArmFatMass = 56,
        LeftArmMuscleMass = 59,
        LeftLegMuscleMass = 69,
        RightArmFatMass = 61,
        RightArmMuscleMass = 64,
        LeftLegFatMass = 66,
        RightLegFatMass = 71,
        RightLegMuscleMass = 74,
        RightLegMuscleMassScore = 75,
        PhaseAngleRightLegLeftLeg = 76,
        PhaseAngleLeftLegLeftArm = 77,
        PhaseAngleRightLeg = 78,
        PhaseAngleLeftLeg = 79,
        PhaseAngleRightArm = 80,
        PhaseAngleLeftArm = 81,
        PhaseAngleRightLegRightArm = 83,
        SystolicPressure = 90,
        DiastolicPressure = 91,
        BravivanScore = 255,
        /// <summary>
        /// A new member must take a free number, because casting an unused byte such as 9 to this
        /// enum yields a value with no name.
        /// </summary>
        TrunkPhaseAngle = 82,
        RightTrunkResistance = 84,
        RightTrunkReactance = 85,
        SegmentalImpedanceTrunk = 86
    }
}
