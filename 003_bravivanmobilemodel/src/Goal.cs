namespace bravivan.mobile.model
{
    /// <summary>
    /// A target for one body metric of a user. CompletedDate stays null while the goal is open;
    /// CloudUserId is optional alongside the local UserId. The metric is a raw byte here, unlike
    /// the enum used by Measurement.
    /// </summary>
    public class Goal
    {
        /// <summary>
        /// <see cref="Guid"/>
        /// </summary>
        public Guid GoalId { get; set; }
        /// <summary>
        /// <see cref="Guid"/>
        /// </summary>
        public Guid UserId { get; set; }
        /// <summary>
        /// <see cref="Guid?"/>
        /// </summary>
        public Guid? CloudUserId { get; set; }
        /// <summary>
        /// <see cref="byte"/>
        /// </summary>
        public byte BodyMetricTypeId { get; set; }
        /// <summary>
        /// <see cref="float"/>
        /// </summary>
        public float StartValue { get; set; }
        /// <summary>
        /// <see cref="float"/>
        /// </summary>
        public float TargetValue { get; set; }
        /// <summary>
        /// <see cref="DateTime"/>
        /// </summary>
        public DateTime StartDate { get; set; }
        /// <summary>
        /// <see cref="DateTime?"/>
        /// </summary>
        public DateTime? CompletedDate { get; set; }
    }
}
