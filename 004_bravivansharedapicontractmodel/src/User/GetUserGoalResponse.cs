/*
 * One stored goal for a user. It holds the metric type id, float start and target values, and
 * start and completion dates kept as strings, not parsed dates.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class GetUserGoalResponse
    {
        [DataMember(Order = 1)]
        public string GoalId { get; set; }
        [DataMember(Order = 2)]
        public string UserId { get; set; }
        [DataMember(Order = 3)]
        public byte BodyMetricTypeId { get; set; }
        [DataMember(Order = 4)]
        public float StartValue { get; set; }
        [DataMember(Order = 5)]
        public float TargetValue { get; set; }
        [DataMember(Order = 6)]
        public string StartDate { get; set; }
        [DataMember(Order = 7)]
        public string CompletedDate { get; set; }
    }
}
