namespace bravivan.mobile.model
{
    /// <summary>
    /// Bounds of a year range given as two integers, MinYear and MaxYear.
    /// </summary>
    public class MaxMinYear
    {
        /// <summary>
        /// MinYear
        /// </summary>
        public int MinYear { get; set; }
        /// <summary>
        /// MaxYear
        /// </summary>
        public int MaxYear { get; set; }
    }
}
