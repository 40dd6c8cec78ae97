/*
 * Response contract carrying a single facility membership identifier as a string.
 */
using System.Runtime.Serialization;
namespace bravivan.shared.api.contract.model.Admin
{
    [DataContract]
    public class CreateFacilityMembershipResponse
    {
        [DataMember(Order = 1)]
        public string FacilityMembershipId { get; set; }
    }
}
