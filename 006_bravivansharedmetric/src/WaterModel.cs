/*
 * Holds one water reading: total, intracellular and extracellular mass with previous values,
 * changes and percentages, plus display strings. Masses and changes are nullable, while
 * percentages are plain floats that read 0 when unset. No member derives one value from another.
 */
using System;

namespace bravivan.shared.metric
{
    public class WaterModel
    {
        public float? ExtraCellularWaterMass { get; set; }
        public float? IntraCellularWaterMass { get; set; }
        public float? WaterMass { get; set; }
        public float IntraCellularWaterPercentage { get; set; }
        public float ExtraCellularWaterPercentage { get; set; }
        public float WaterPercentage { get; set; }
        public float? PreviousExtraCellularWaterMass { get; set; }
        public float? PreviousIntraCellularWaterMass { get; set; }
        public float? PreviousWaterMass { get; set; }
        public float? ExtraCellularWaterChange { get; set; }
        public float? IntraCellularWaterChange { get; set; }
        public float? WaterMassChange { get; set; }
        public DateTime Date { get; set; }

        public string ExtraCellularWaterMassAsStr { get; set; } = string.Empty;
        public string IntraCellularWaterMassAsStr { get; set; } = string.Empty;
        public string WaterMassAsStr { get; set; } = string.Empty;
        public string WaterMassChangeAsStr { get; set; } = string.Empty;
        public string ExtraCellularWaterMassChangeAsStr { get; set; } = string.Empty;
        public string IntraCellularWaterMassChangeAsStr { get; set; } = string.Empty;
        public string WaterPercentageAsStr { get; set; } = string.Empty;
        public string DateAsStr { get; set; } = string.Empty;
        public string IntraCellularWaterPercentageAsStr { get; set; } = string.Empty;
        public string ExtraCellularWaterPercentageAsStr { get; set; } = string.Empty;
        /// <summary>
        /// Both change images start empty here rather than null.
        /// </summary>
        public string ExtraCellularWaterChangeImage { get; set; } = string.Empty;
        /// <summary>
        /// The setter is internal, so only code in the same assembly can assign it; other
        /// assemblies can read it but, unlike ExtraCellularWaterChangeImage, cannot set it.
        /// </summary>
        public string IntraCellularWaterChangeImage { get; internal set; } = string.Empty;
    }
}
