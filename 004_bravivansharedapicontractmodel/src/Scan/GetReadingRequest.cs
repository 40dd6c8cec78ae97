/*
 * Reading query by user, optional date cutoff string and kiosk ids, with a flag that asks for
 * measurements to be included.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Scan
{
    [DataContract]
    public class GetReadingRequest
    {
        [DataMember(Order = 1)]
        public bool IncludeMeasurement {get; set;}
        [DataMember(Order = 2)]
        public string UserId { get; set; }
        [DataMember(Order = 3)]
        public string AfterDate { get; set; }
        [DataMember(Order = 4)]
        public List<string> KioskIds {get; set;}
    }
}
