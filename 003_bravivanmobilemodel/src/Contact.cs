namespace bravivan.mobile.model
{
    /// <summary>
    /// Postal contact of a user. Only CountryId is required; city, state and post code may be
    /// absent.
    /// </summary>
    public class Contact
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
        public string? PostCode { get; set; }
    }
}
