/*
 * Response contract pairing a facility id with a facility name, serialized in that order.
 */
using System.Runtime.Serialization;
namespace bravivan.shared.api.contract.model.Admin
{
    [DataContract]
    public class GetFacilityAdminResponse
    {
        [DataMember(Order = 1)]
        public string FacilityId { get; set; }

        [DataMember(Order = 2)]
        public string FacilityName { get; set; }
    }
}
