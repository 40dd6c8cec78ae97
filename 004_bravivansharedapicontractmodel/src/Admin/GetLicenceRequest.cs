/*
 * Request contract carrying only a kiosk identifier as a string.
 */
using System.Runtime.Serialization;
namespace bravivan.shared.api.contract.model.Admin
{
    [DataContract]
    public class GetLicenceRequest
    {
        [DataMember(Order = 1)]
        public string KioskId { get; set; }
    }
}
