/*
 * One membership record: its id, the facility and facility membership ids, the cancel, creation
 * and valid-to dates as strings, and a byte membership type id.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.User
{
    [DataContract]
    public class GetUserMembershipResponse
    {
        [DataMember(Order = 1)]
        public string MembershipId { get; set; }
        [DataMember(Order = 2)]
        public string FacilityId { get; set; }
        [DataMember(Order = 3)]
        public string FacilityMembershipId { get; set; }
        [DataMember(Order = 4)]
        public string CancelDate { get; set; }
        [DataMember(Order = 5)]
        public string CreatedDate { get; set; }
        [DataMember(Order = 6)]
        public string ValidToDate { get; set; }
        [DataMember(Order = 7)]
        public byte MembershipTypeId { get; set; }
    }
}
