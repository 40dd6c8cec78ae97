/*
 * Request to set a goal for one metric type. It carries float start and target values, the owning
 * user id and a creation date string.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class CreateUserGoalRequest
    {
        [DataMember(Order = 1)]
        public byte BodyMetricTypeId { get; set; }
        [DataMember(Order = 2)]
        public float TargetValue { get; set; }
        [DataMember(Order = 3)]
        public float StartValue { get; set; }
        [DataMember(Order = 4)]
        public string CreatedDate { get; set; }
        [DataMember(Order = 5)]
        public string UserId { get; set; }
    }
}
