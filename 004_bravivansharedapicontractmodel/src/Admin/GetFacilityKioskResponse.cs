/*
 * Response contract describing one kiosk of a facility: its identity, two key strings, enabled
 * state, device model and installed versions, timestamps and serial number, all serialized in
 * Order sequence.
 */
using System.Runtime.Serialization;
namespace bravivan.shared.api.contract.model.Admin
{
    [DataContract]
    public class GetFacilityKioskResponse
    {
        [DataMember(Order = 1)]
        public string FacilityId { get; set; }

        [DataMember(Order = 2)]
        public string KioskId { get; set; }

        [DataMember(Order = 3)]
        public string PrimaryKey { get; set; }

        [DataMember(Order = 4)]
        public string SecondaryKey { get; set; }

        [DataMember(Order = 5)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Dates here are plain strings, so the type enforces no format; sender and receiver must
        /// agree on one.
        /// </summary>
        [DataMember(Order = 6)]
        public string CreatedDate { get; set; }

        [DataMember(Order = 7)]
        public string ModelName { get; set; }

        [DataMember(Order = 8)]
        public string InstalledServiceVersion { get; set; } 

        [DataMember(Order = 9)]
        public string InstalledOSVersion { get; set; }

        [DataMember(Order = 10)]
        public string ModifiedDate { get; set; }

        [DataMember(Order = 11)]
        public string LastStatusUpdateDate { get; set; }

        [DataMember(Order = 12)]
        public string SerialNumber { get; set; }
    }
}
