/*
 * Holds one muscle reading split into trunk, arms, legs and total, each with current mass,
 * previous mass, change and percentage, plus display strings and change images. Masses, previous
 * masses and changes are nullable floats, so a missing value stays distinct from zero. Nothing
 * here derives one member from another; every value and its text are filled separately and must be
 * kept consistent by the caller.
 */
using System;

namespace bravivan.shared.metric
{
    public class MuscleModel
    {
        public float? LeftArmMuscleMass { get; set; }
        public float? RightArmMuscleMass { get; set; }
        public float? LeftLegMuscleMass { get; set; }
        public float? RightLegMuscleMass { get; set; }
        public float? TrunkMuscleMass { get; set; }
        public float? MuscleMass { get; set; }
        public float? PreviousLeftArmMuscleMass { get; set; }
        public float? PreviousRightArmMuscleMass { get; set; }
        public float? PreviousLeftLegMuscleMass { get; set; }
        public float? PreviousRightLegMuscleMass { get; set; }
        public float? PreviousTrunkMuscleMass { get; set; }
        public float? PreviousMuscleMass { get; set; }
        /// <summary>
        /// Only the total percentage has a previous value. It is nullable, though MusclePercentage
        /// is a plain float that reads 0 when unset.
        /// </summary>
        public float? PreviousMusclePercentage { get; set; }
        /// <summary>
        /// Segment percentages are plain floats that default to 0, so an unset value cannot be told
        /// apart from a measured zero.
        /// </summary>
        public float LeftArmMuscleMassPercentage { get; set; }
        public float RightArmMuscleMassPercentage { get; set; }
        public float LeftLegMuscleMassPercentage { get; set; }
        public float RightLegMuscleMassPercentage { get; set; }
        public float TrunkMuscleMassPercentage { get; set; }
        public float MusclePercentage { get; set; }
        /// <summary>
        /// Changes are stored beside the masses, not computed from them; updating LeftArmMuscleMass
        /// alone leaves LeftArmMuscleMassChange and its AsStr text unchanged.
        /// </summary>
        public float? LeftArmMuscleMassChange { get; set; }
        public float? RightArmMuscleMassChange { get; set; }
        public float? LeftLegMuscleMassChange { get; set; }
        public float? RightLegMuscleMassChange { get; set; }
        public float? TrunkMuscleMassChange { get; set; }
        public float? MuscleMassChange { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// The change image strings are marked nullable and start null, unlike the AsStr strings,
        /// which start empty.
        /// </summary>
        public string? TrunkMuscleMassChangeImage { get; set; }
        public string? LeftArmMuscleMassChangeImage { get; set; }
        public string? LeftLegMuscleMassChangeImage { get; set; }
        public string? RightArmMuscleMassChangeImage { get; set; }
        public string? RightLegMuscleMassChangeImage { get; set; }
        public string RatingColour { get; set; } = string.Empty;
        public string TrunkMuscleMassAsStr { get; set; } = string.Empty;
        public string LeftArmMuscleMassAsStr { get; set; } = string.Empty;
        public string LeftLegMuscleMassAsStr { get; set; } = string.Empty;
        public string RightArmMuscleMassAsStr { get; set; } = string.Empty;
        public string RightLegMuscleMassAsStr { get; set; } = string.Empty;
        public string MuscleMassAsStr { get; set; } = string.Empty;
        public string TrunkMuscleMassChangeAsStr { get; set; } = string.Empty;
        public string LeftArmMuscleMassChangeAsStr { get; set; } = string.Empty;
        public string LeftLegMuscleMassChangeAsStr { get; set; } = string.Empty;
        public string RightArmMuscleMassChangeAsStr { get; set; } = string.Empty;
        public string RightLegMuscleMassChangeAsStr { get; set; } = string.Empty;
        public string MuscleMassChangeAsStr { get; set; } = string.Empty;
        /// <summary>
        /// One image for the whole reading, empty by default and separate from the per-segment
        /// change images.
        /// </summary>
        public string Image { get; set; } = string.Empty;
        public string DateAsStr { get; set; } = string.Empty;
        public string MusclePercentageAsStr { get; set; } = string.Empty;
        public string RightLegMuscleMassPercentageAsStr { get; set; }=string.Empty;
        public string LeftLegMuscleMassPercentageAsStr { get; set; }=string.Empty;
        public string RightArmMuscleMassPercentageAsStr { get; set; }=string.Empty;
        public string LeftArmMuscleMassPercentageAsStr { get; set; }=string.Empty;
        public string TrunkMuscleMassPercentageAsStr { get; set; }=string.Empty;
    }
}
