/*
 * Holds one reading's phase angles for each limb and for three limb pairs, plus a score, the date
 * and the reading id. Each number is paired with a display string that starts empty.
 */
using System;

namespace bravivan.shared.metric
{
    public class PhaseAngleModel
    {
        /// <summary>
        /// Plain floats default to 0, so a limb that was never set reads as an angle of 0 rather
        /// than as missing.
        /// </summary>
        public float PhaseAngleLeftArm { get; set; }
        public float PhaseAngleRightArm { get; set; }
        public float PhaseAngleLeftLeg { get; set; }
        public float PhaseAngleRightLeg { get; set; }
        public float PhaseAngleLeftLegLeftArm { get; set; }
        public float PhaseAngleRightLegRightArm { get; set; }
        public float PhaseAngleRightLegLeftLeg { get; set; }
        public DateTime Date { get; set; }
        public float PhaseAngleScore { get; set; }
        /// <summary>
        /// Not nullable, unlike BravivanScoreModel.ReadingId, so every instance carries some Guid.
        /// </summary>
        public Guid ReadingId { get; set; }

        public string PhaseAngleLeftArmAsStr { get; set; } = string.Empty;
        public string PhaseAngleRightArmAsStr { get; set; } = string.Empty;
        public string PhaseAngleLeftLegAsStr { get; set; } = string.Empty;
        public string PhaseAngleRightLegAsStr { get; set; } = string.Empty;
        public string PhaseAngleLeftLegLeftArmAsStr { get; set; } = string.Empty;
        public string PhaseAngleRightLegRightArmAsStr { get; set; } = string.Empty;
        public string PhaseAngleRightLegLeftLegAsStr { get; set; } = string.Empty;
        public string PhaseAngleScoreAsStr { get; set; } = string.Empty;
        public string DateAsStr { get; set; } = string.Empty;
    }
}
