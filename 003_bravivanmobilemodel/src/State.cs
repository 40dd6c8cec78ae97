namespace bravivan.mobile.model
{
    /// <summary>
    /// Plain id and name pair for a state; Name may be null.
    /// </summary>
    public class State
    {
        /// <summary>
        /// id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// name
        /// </summary>
        public string? Name { get; set; }
    }
}
