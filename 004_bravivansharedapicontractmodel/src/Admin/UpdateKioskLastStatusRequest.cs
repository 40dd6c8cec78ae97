/*
 * Request contract whose only member is a kiosk identifier string.
 */
using System.Runtime.Serialization;
namespace bravivan.shared.api.contract.model.Admin
{
    [DataContract]
    public class UpdateKioskLastStatusRequest
    {
        [DataMember(Order = 1)]
        public string KioskId { get; set; }
    }
}
