/*
 * Preferred mass and length unit ids, both nullable. The length id is serialized under its
 * property name, unlike the renamed member in the create request.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class GetUserUnitResponse
    {
        [DataMember(Order = 1)]
        public int? MassUnitId { get; set; }
        [DataMember(Order = 2)]
        public int? LengthUnitId { get; set; }
    }
}
