namespace bravivan.mobile.model
{
    /// <summary>
    /// Where a user is and which culture they use. Only CountryId is required; city, state and
    /// culture may be null.
    /// </summary>
    public class Location
    {
        /// <summary>
        /// <see cref="Guid"/>
        /// </summary>
        public Guid UserId { get; set; }
        /// <summary>
        /// <see cref="int?"/>
        /// </summary>
        public int? CityId { get; set; }
        /// <summary>
        /// <see cref="int?"/>
        /// </summary>
        public int? StateId { get; set; }
        /// <summary>
        /// <see cref="int"/>
        /// </summary>
        public int CountryId { get; set; }
        /// <summary>
        /// <see cref="string?"/>
        /// </summary>
        public string? LocalizationCultureId { get; set; }
    }
}
