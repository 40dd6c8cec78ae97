namespace bravivan.mobile.model
{
    /// <summary>
    /// A facility licence. A null LicenceEndDate leaves the end date open; the home and facility
    /// page app lists are carried as single strings, and all three strings may be null.
    /// </summary>
    public class Licence
    {
        /// <summary>
        /// <see cref="Guid"/>
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// <see cref="DateTime"/>
        /// </summary>
        public DateTime LicenceStartDate { get; set; }
        /// <summary>
        /// <see cref="DateTime?"/>
        /// </summary>
        public DateTime? LicenceEndDate { get; set; }
        /// <summary>
        /// <see cref="string"/>
        /// </summary>
        public string? HomePageApps { get; set; }
        /// <summary>
        /// <see cref="string"/>
        /// </summary>
        public string? FacilityPageApps { get; set; }
        /// <summary>
        /// <see cref="string"/>
        /// </summary>
        public string? FacilityName { get; set; }
    }
}
