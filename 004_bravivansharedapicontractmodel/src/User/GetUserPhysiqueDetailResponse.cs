/*
 * Stored physique details. Height, the athletic flag and clothes weight are nullable, so unset
 * values come back as null.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class GetUserPhysiqueDetailResponse
    {
        [DataMember(Order = 1)]
        public float? Height { get; set; }
        [DataMember(Order = 2)]
        public bool? IsAthletic { get; set; }
        [DataMember(Order = 3)]
        public float? ClothesWeight { get; set; }
    }
}
