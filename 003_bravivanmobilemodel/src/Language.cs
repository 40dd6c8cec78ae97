namespace bravivan.mobile.model
{
    /// <summary>
    /// A selectable language, keyed by its culture id string and tied to a country by CountryId.
    /// </summary>
    public class Language
    {
        /// <summary>
        /// <see cref="string"/>
        /// </summary>
        public string? LocalizationCultureId { get; set; }

        /// <summary>
        /// <see cref="string"/>
        /// </summary>
        public string? Name { get; set; }

        /// <summary>
        /// <see cref="int"/>
        /// </summary>
        public int CountryId { get; set; }
    }
}
