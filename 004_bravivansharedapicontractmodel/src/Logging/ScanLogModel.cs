/*
 * Contracts for scan logs. RequestCreateScanLog records one scan's reading id, kiosk, success flag
 * and error text. RequestGetScanLog pages through entries and has no filter fields. ScanLogModel
 * is the stored entry; it adds its own id, a user id and a creation date.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Logging
{
    [DataContract]
    public class RequestCreateScanLog
    {
        [DataMember(Order = 1)]
        public string ReadingId { get; set; }
        [DataMember(Order = 2)]
        public string KioskId { get; set; }
        [DataMember(Order = 3)]
        public bool Success { get; set; }
        /// <summary>
        /// Success and ErrorMessage are independent members; nothing in this type ties one to the
        /// other.
        /// </summary>
        [DataMember(Order = 4)]
        public string ErrorMessage { get; set; }
    }

    [DataContract]
    public class RequestGetScanLog
    {
        [DataMember(Order = 1)]
        public int PageNumber { get; set; } = 1;

        private int _pageSize = 10;
        private const int maxPageSize = 50;

        [DataMember(Order = 2)]
        public int PageSize
        {
            get
            {
                return _pageSize;
            }
            set
            {
                // Values above 50 are cut to 50, for example 90 becomes 50, while 10 is kept.
                _pageSize = value > maxPageSize ? maxPageSize : value;
            }
        }


    }

    [DataContract]
    public class ScanLogModel
    {
        [DataMember(Order = 1)]
        public string ScanLogId { get; set; }
        [DataMember(Order = 2)]
        public string ReadingId { get; set; }
        [DataMember(Order = 3)]
        public string KioskId { get; set; }
        [DataMember(Order = 4)]
        public string UserId { get; set; }
        [DataMember(Order = 5)]
        public bool Success { get; set; }
        [DataMember(Order = 6)]
        public string ErrorMessage { get; set; }
        [DataMember(Order = 7)]
        public string CreatedDate { get; set; }
    }
}
