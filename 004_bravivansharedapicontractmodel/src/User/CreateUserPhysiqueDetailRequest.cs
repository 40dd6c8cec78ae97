/*
 * Request to store a user's physique details. Height, the athletic flag and clothes weight are all
 * nullable, so any of them may be left unset.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class CreateUserPhysiqueDetailRequest
    {
        [DataMember(Order = 1)]
        public float? Height { get; set; }
        [DataMember(Order = 2)]
        public bool? IsAthletic { get; set; }
        [DataMember(Order = 3)]
        public float? ClothesWeight { get; set; }
        [DataMember(Order = 4)]
        public string UserId { get; set; }
    }
}
