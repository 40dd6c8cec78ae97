namespace bravivan.mobile.model
{
    /// <summary>
    /// One reading with its measurements. CreatedDate defaults to the UTC time the object is built,
    /// and Measurements starts as an empty list, so neither is null unless set so.
    /// </summary>
    public class Reading
    {
        /// <summary>
        /// ReadingId
        /// </summary>
        public Guid? ReadingId { get; set; }

        /// <summary>
        /// KioskId
        /// </summary>
        public Guid? KioskId { get; set; }

        /// <summary>
        /// DeviceTypeId
        /// </summary>
        public int DeviceTypeId { get; set; }

        /// <summary>
        /// ReadingTypeId
        /// </summary>
        public byte? ReadingTypeId { get; set; }

        /// <summary>
        /// CreatedDate
        /// </summary>
        public DateTime CreatedDate { get; set; } = DateTime.UtcNow;

        /// <summary>
        /// Measurements
        /// </summary>
        public List<Measurement> Measurements { get; set; } = new List<Measurement>();
    }
}
