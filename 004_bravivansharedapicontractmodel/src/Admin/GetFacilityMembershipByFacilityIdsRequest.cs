/*
 * Request contract with two lists, facility ids and membership type ids held as bytes (0 to 255);
 * both are null unless assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace bravivan.shared.api.contract.model.Admin
{
    [DataContract]
    public class GetFacilityMembershipByFacilityIdsRequest
    {
        [DataMember(Order = 1)]
        public List<string> FacilityIds { get; set; }

        [DataMember(Order = 2)]
        public List<byte> MembershipTypeIds { get; set; }
    }
}
