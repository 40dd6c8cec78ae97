namespace bravivan.mobile.model
{
    /// <summary>
    /// A measurement unit. Formula is a float factor used with the unit, IsDefault marks the
    /// preselected unit, and UnitTypeId groups units of the same kind.
    /// </summary>
    public class Unit
    {
        /// <summary>
        /// UnitId
        /// </summary>
        public int UnitId { get; set; }

        /// <summary>
        /// UnitName
        /// </summary>
        public string? UnitName { get; set; }
        /// <summary>
        /// UnitSymbol
        /// </summary>
        public string? UnitSymbol { get; set; }

        /// <summary>
        /// QuantityName
        /// </summary>
        public string? QuantityName { get; set; }

        /// <summary>
        /// Formula
        /// </summary>
        public float Formula { get; set; }

        /// <summary>
        /// IsDefault
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// UnitTypeId
        /// </summary>
        public int UnitTypeId { get; set; }
    }
}
