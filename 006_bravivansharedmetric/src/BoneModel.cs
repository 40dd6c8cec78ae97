/*
 * Plain data holder for one bone reading: numeric mass, percentage and date beside display strings
 * that start empty, with an optional change value and change image.
 */
using System;

namespace bravivan.shared.metric
{
    public class BoneModel
    {
        public float BonePercentage { get; set; }
        public float BoneMass { get; set; }
        public DateTime Date { get; set; }
        public float? BoneMassChange { get; set; }
        public string? BoneMassChangeImage { get; set; }

        public string BoneMassAsStr { get; set; } = string.Empty;
        public string BoneMassChangeAsStr { get; set; } = string.Empty;
        public string BonePercentageAsStr { get; set; } = string.Empty;
        public string DateAsStr { get; set; } = string.Empty;
    }
}
