namespace bravivan.mobile.model
{
    /// <summary>
    /// A user profile. UserId is the local key; CloudUserId is an optional second id. Gender is a
    /// raw short code and DateOfBirth is required, while height, clothes weight, athletic flag and
    /// source are optional. Roles is one string rather than a list, and Photo and Thumbnail are
    /// strings too.
    /// </summary>
    public class User
    {
        /// <summary>
        /// <see cref="Guid"/>
        /// </summary>
        public Guid UserId { get; set; }
        /// <summary>
        /// <see cref="Guid?"/>
        /// </summary>
        public Guid? CloudUserId { get; set; }
        /// <summary>
        /// <see cref="string?"/>
        /// </summary>
        public string? Email { get; set; }
        /// <summary>
        /// <see cref="string?"/>
        /// </summary>
        public string? FirstName { get; set; }
        /// <summary>
        /// <see cref="string?"/>
        /// </summary>
        public string? LastName { get; set; }
        /// <summary>
        /// <see cref="short"/>
        /// </summary>
        public short Gender { get; set; }
        /// <summary>
        /// <see cref="DateTime"/>
        /// </summary>
        public DateTime DateOfBirth { get; set; }
        /// <summary>
        /// <see cref="string?"/>
        /// </summary>
        public string? TimeZoneId { get; set; }
        /// <summary>
        /// <see cref="string?"/>
        /// </summary>
        public string? LocalizationCultureId { get; set; }
        /// <summary>
        /// <see cref="float?"/>
        /// </summary>
        public float? Height { get; set; }
        /// <summary>
        /// <see cref="bool?"/>
        /// </summary>
        public bool? IsAthletic { get; set; }
        /// <summary>
        /// <see cref="float?"/>
        /// </summary>
        public float? ClothesWeight { get; set; }
        /// <summary>
        /// <see cref="string?"/>
        /// </summary>
        public string? Roles { get; set; }
        /// <summary>
        /// <see cref="string?"/>
        /// </summary>
        public string? Photo { get; set; }
        /// <summary>
        /// <see cref="string?"/>
        /// </summary>
        public string? Thumbnail { get; set; }
        /// <summary>
        /// <see cref="short?"/>
        /// </summary>
        public short? SourceId { get; set; }
    }
}
