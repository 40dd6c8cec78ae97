/*
 * Response contract describing one facility membership; it repeats the create request's fields,
 * adds Unlimited and FacilityMembershipId, and moves DurationTypeId and ExternalName to Orders 10
 * and 11.
 */
using System.Runtime.Serialization;
namespace bravivan.shared.api.contract.model.Admin
{
    [DataContract]
    public class GetFacilityMembershipResponse
    {
        [DataMember(Order = 1)]
        public string FacilityId { get; set; }

        [DataMember(Order = 2)]
        public string Name { get; set; }

        [DataMember(Order = 3)]
        public string Description { get; set; }

        [DataMember(Order = 4)]
        public int? DurationValue { get; set; }

        /// <summary>
        /// Nullable here while the create request's ScanCount is a plain int, so a missing count
        /// reads as null rather than 0.
        /// </summary>
        [DataMember(Order = 5)]
        public int? ScanCount { get; set; }

        [DataMember(Order = 6)]
        public decimal? Price { get; set; }

        [DataMember(Order = 7)]
        public bool Enabled { get; set; }

        [DataMember(Order = 8)]
        public byte MembershipTypeId { get; set; }

        [DataMember(Order = 9)]
        public bool Unlimited { get; set; }

        [DataMember(Order = 10)]
        public byte? DurationTypeId { get; set; }

        [DataMember(Order = 11)]
        public string ExternalName { get; set; }

        [DataMember(Order = 12)]
        public string FacilityMembershipId { get; set; }
    }
}
