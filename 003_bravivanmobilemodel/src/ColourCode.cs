namespace bravivan.mobile.model
{
    /// <summary>
    /// Background and text colour pair, each carried as a hex-code string; either may be null.
    /// </summary>
    public class ColourCode
    {
        /// <summary>
        /// <see cref="string"/>
        /// </summary>
        public string? BackgroundHexCode { get; set; }

        /// <summary>
        /// <see cref="string"/>
        /// </summary>
        public string? TextHexCode { get; set; }
    }
}
