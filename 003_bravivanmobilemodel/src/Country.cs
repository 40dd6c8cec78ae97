namespace bravivan.mobile.model
{
    /// <summary>
    /// Plain id and name pair for a country; Name may be null when not supplied.
    /// </summary>
    public class Country
    {
        /// <summary>
        ///     <see cref="int" />
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        ///     <see cref="string" />
        /// </summary>
        public string? Name { get; set; }
    }
}
