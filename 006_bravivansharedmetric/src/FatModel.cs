/*
 * Holds one fat reading split into trunk, arms, legs and total, each with current mass, previous
 * mass, change and percentage, plus display strings and change images. Masses, previous masses and
 * changes are nullable floats, so a missing value stays distinct from zero. No member computes
 * another, so whoever fills a change must keep it consistent with the two masses beside it.
 */
using System;

namespace bravivan.shared.metric
{
    public class FatModel
    {
        public float? LeftArmFatMass { get; set; }
        public float? RightArmFatMass { get; set; }
        public float? LeftLegFatMass { get; set; }
        public float? RightLegFatMass { get; set; }
        public float? TrunkFatMass { get; set; }
        public float? FatMass { get; set; }
        /// <summary>
        /// Percentages are plain floats that default to 0, so an unset percentage cannot be told
        /// apart from a measured zero.
        /// </summary>
        public float LeftArmFatMassPercentage { get; set; }
        public float RightArmFatMassPercentage { get; set; }
        public float LeftLegFatMassPercentage { get; set; }
        public float RightLegFatMassPercentage { get; set; }
        public float TrunkFatMassPercentage { get; set; }
        public float FatPercentage { get; set; }
        public float? PreviousLeftArmFatMass { get; set; }
        public float? PreviousRightArmFatMass { get; set; }
        public float? PreviousLeftLegFatMass { get; set; }
        public float? PreviousRightLegFatMass { get; set; }
        public float? PreviousTrunkFatMass { get; set; }
        public float? PreviousFatMass { get; set; }
        public float? LeftArmFatMassChange { get; set; }
        public float? RightArmFatMassChange { get; set; }
        public float? LeftLegFatMassChange { get; set; }
        public float? RightLegFatMassChange { get; set; }
        public float? TrunkFatMassChange { get; set; }
        public float? FatMassChange { get; set; }
        public DateTime Date { get; set; }

        /// <summary>
        /// These five image strings have no initializer and start null, unlike the AsStr strings
        /// below, which start empty; check for null before using them.
        /// </summary>
        public string TrunkFatMassChangeImage { get; set; }
        public string LeftArmFatMassChangeImage { get; set; }
        public string LeftLegFatMassChangeImage { get; set; }
        public string RightArmFatMassChangeImage { get; set; }
        public string RightLegFatMassChangeImage { get; set; }
        /// <summary>
        /// The colour is a free string; nothing here ties it to a MeasurementColour value.
        /// </summary>
        public string RatingColour { get; set; } = string.Empty;
        public string TrunkFatMassAsStr { get; set; } = string.Empty;
        public string LeftArmFatMassAsStr { get; set; } = string.Empty;
        public string LeftLegFatMassAsStr { get; set; } = string.Empty;
        public string RightArmFatMassAsStr { get; set; } = string.Empty;
        public string RightLegFatMassAsStr { get; set; } = string.Empty;
        public string FatMassAsStr { get; set; } = string.Empty;
        public string TrunkFatMassChangeAsStr { get; set; } = string.Empty;
        public string LeftArmFatMassChangeAsStr { get; set; } = string.Empty;
        public string LeftLegFatMassChangeAsStr { get; set; } = string.Empty;
        public string RightArmFatMassChangeAsStr { get; set; } = string.Empty;
        public string RightLegFatMassChangeAsStr { get; set; } = string.Empty;
        public string FatMassChangeAsStr { get; set; } = string.Empty;
        /// <summary>
        /// A single image string for the whole reading, separate from the per-segment change images
        /// above and empty by default.
        /// </summary>
        public string Image { get; set; } = string.Empty;
        public string FatPercentageAsStr { get; set; } = string.Empty;
        public string DateAsStr { get; set; } = string.Empty;
        public string TrunkFatMassPercentageAsStr { get; set; } = string.Empty;
        public string LeftArmFatMassPercentageAsStr { get; set; } = string.Empty;
        public string LeftLegFatMassPercentageAsStr { get; set; } = string.Empty;
        public string RightArmFatMassPercentageAsStr { get; set; } = string.Empty;
        public string RightLegFatMassPercentageAsStr { get; set; } = string.Empty;
    }
}
