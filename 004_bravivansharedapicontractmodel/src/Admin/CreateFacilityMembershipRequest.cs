/*
 * Request contract for creating a facility membership; the Order values fix member sequence in
 * serialized output, so renumbering them breaks compatibility with the other side.
 */
using System.Runtime.Serialization;
namespace bravivan.shared.api.contract.model.Admin
{
    [DataContract]
    public class CreateFacilityMembershipRequest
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
        /// Unlike the nullable duration and price, this int cannot be null, so a missing value
        /// arrives as 0.
        /// </summary>
        [DataMember(Order = 5)]
        public int ScanCount { get; set; }

        [DataMember(Order = 6)]
        public decimal? Price { get; set; }

        [DataMember(Order = 7)]
        public bool Enabled { get; set; }

        [DataMember(Order = 8)]
        public byte MembershipTypeId { get; set; }

        [DataMember(Order = 9)]
        public byte? DurationTypeId { get; set; }

        [DataMember(Order = 10)]
        public string ExternalName { get; set; }
    }
}
