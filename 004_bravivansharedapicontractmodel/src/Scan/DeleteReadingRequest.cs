/*
 * Request that identifies a reading to delete and carries the deletion date as a string.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Scan
{
    [DataContract]
    public class DeleteReadingRequest
    {
        [DataMember(Order = 1)]
        public string ReadingId { get; set; }
        [DataMember(Order = 2)]
        public string DeletedDate { get; set; }
    }
}
