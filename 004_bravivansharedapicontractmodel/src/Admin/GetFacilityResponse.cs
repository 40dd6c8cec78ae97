/*
 * Response contract describing one facility: its id, parent id, name, creation date string,
 * enabled flag, location ids and contact fields.
 */
using System.Runtime.Serialization;
namespace bravivan.shared.api.contract.model.Admin
{
    [DataContract]
    public class GetFacilityResponse
    {
        [DataMember(Order = 1)]
        public string FacilityId { get; set; }

        [DataMember(Order = 2)]
        public string ParentFacilityId { get; set; }

        [DataMember(Order = 3)]
        public string Name { get; set; }

        [DataMember(Order = 4)]
        public string CreatedDate { get; set; }

        [DataMember(Order = 5)]
        public bool Enabled { get; set; }

        /// <summary>
        /// CityId and StateId may be null, but CountryId below is a non-nullable int that defaults
        /// to 0 when absent.
        /// </summary>
        [DataMember(Order = 6)]
        public int? CityId { get; set; }

        [DataMember(Order = 7)]
        public int? StateId { get; set; }

        [DataMember(Order = 8)]
        public int CountryId { get; set; }

        [DataMember(Order = 9)]
        public string PostCode { get; set; }

        [DataMember(Order = 10)]
        public string Email { get; set; }

        [DataMember(Order = 11)]
        public string Website { get; set; }
    }
}
