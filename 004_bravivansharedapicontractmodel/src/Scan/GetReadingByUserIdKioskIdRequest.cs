/*
 * Request for readings by user and a list of kiosk ids. Its member orders are 2 and 4, leaving 1
 * and 3 unused.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Scan
{
    [DataContract]
    public class GetReadingByUserIdKioskIdRequest
    {
        [DataMember(Order = 2)]
        public string UserId { get; set; }
        [DataMember(Order = 4)]
        public List<string> KioskIds { get; set; }
    }
}
