/*
 * Request contract carrying a kiosk identifier with its model name and installed service and OS
 * version strings, in Order sequence one to four.
 */
using System.Runtime.Serialization;
namespace bravivan.shared.api.contract.model.Admin
{
    [DataContract]
    public class UpdateKioskDetailRequest
    {
        [DataMember(Order = 1)]
        public string KioskId { get; set; }

        [DataMember(Order = 2)]
        public string ModelName { get; set; }

        [DataMember(Order = 3)]
        public string InstalledServiceVersion { get; set; }

        [DataMember(Order = 4)]
        public string InstalledOSVersion { get; set; }
    }
}
