namespace bravivan.shared.constant.enums
{
    /// <summary>
    /// Numbers are explicit and non-contiguous and fit in a byte, so never renumber existing
    /// members; BravivanScore sits at the byte maximum.
    /// </summary>
    public enum BodyMetricType : byte
    {
        /// <summary>
        /// Listing order does not follow numeric order, so sorting by value differs from
        /// declaration order.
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
        TrunkPhaseAngle = 82,
        RightTrunkResistance = 84,
        RightTrunkReactance = 85,
        Segmental_Impedance_Trunk = 86,

        /// <summary>
        /// Second names for the codes above, as the metric library calls them.
        /// </summary>
        Weight = BodyWeight,
        Mass = BodyWeight,
        BodyFatPercentage = FatPercentage,
        Fat = FatMass,
        LeanBodyMass = FatFreeMass,
        SgmAmMuscleMass = MuscleMass,
        Musle = MuscleScore,
        BMIScore = BodyMassIndex,
        VisceralFatMass = VisceralFatRating,
        VisceralLevel = VisceralFatRating,
        BMR = BasalMetabolicRatekJ,
        SegmentalMuscleScore = LegMuscleScore,
        SgmAmTrunkMuscleMass = TrunkMuscleMass,
        SgmAmArmsMuscleMassLeft = LeftArmMuscleMass,
        SgmAmArmsMuscleMassRight = RightArmMuscleMass,
        SgmAmLegsMuscleMassLeft = LeftLegMuscleMass,
        SgmAmLegsMuscleMassRight = RightLegMuscleMass,
        PhaseAngle = PhaseAngleRightLegLeftLeg,
        RightTrunkPhaseAngle = PhaseAngleLeftLegLeftArm,
        LeftTrunkPhaseAngle = PhaseAngleRightLegRightArm,
        RightLegPhaseAngle = PhaseAngleRightLeg,
        LeftLegPhaseAngle = PhaseAngleLeftLeg,
        RightArmPhaseAngle = PhaseAngleRightArm,
        LeftArmPhaseAngle = PhaseAngleLeftArm

    }
}
