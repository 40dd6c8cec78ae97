namespace bravivan.mobile.model
{
    /// <summary>
    /// The mass unit chosen by a user. Formula defaults to 1, so a value scaled by it stays
    /// unchanged when no factor is set.
    /// </summary>
    public class UserUnit
    {
        /// <summary>
        /// UnitName
        /// </summary>
        public string? UnitName { get; set; }
        /// <summary>
        /// UnitSymbol
        /// </summary>
        public string? UnitSymbol { get; set; }
        /// <summary>
        /// MassUnitId
        /// </summary>
        public int MassUnitId { get; set; }
        /// <summary>
        /// Formula
        /// </summary>
        public float Formula { get; set; } = 1f;
    }
}
