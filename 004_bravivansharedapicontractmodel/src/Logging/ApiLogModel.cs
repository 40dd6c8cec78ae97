/*
 * Contracts for API log records: a stored entry, a request that creates one, and a paging request
 * for listing them. The create request has the same first seven members as the stored entry. The
 * stored entry adds its own id and a creation date, both held as strings. Paging input is clamped
 * when it is assigned, not checked later.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Logging
{
    [DataContract]
    public class ApiLogModel
    {
 
        [DataMember(Order = 1)]
        public string FacilityId { get; set; }
        [DataMember(Order = 2)]
        public string FacilityName { get; set; }
        [DataMember(Order = 3)]
        public string ClientId { get; set; }
        [DataMember(Order = 4)]
        public string IpAddress { get; set; }
        [DataMember(Order = 5)]
        public string Endpoint { get; set; }
        [DataMember(Order = 6)]
        public string Method { get; set; }
        [DataMember(Order = 7)]
        public string Request { get; set; }
        [DataMember(Order = 8)]
        public string ApiLogId { get; set; }
        [DataMember(Order = 9)]
        public string CreatedDate { get; set; }
    }

    [DataContract]
    public class RequestCreateApiLog
    {
        [DataMember(Order = 1)]
        public string FacilityId { get; set; }
        [DataMember(Order = 2)]
        public string FacilityName { get; set; }
        [DataMember(Order = 3)]
        public string ClientId { get; set; }
        [DataMember(Order = 4)]
        public string IpAddress { get; set; }
        [DataMember(Order = 5)]
        public string Endpoint { get; set; }
        [DataMember(Order = 6)]
        public string Method { get; set; }
        [DataMember(Order = 7)]
        public string Request { get; set; }
    }

    [DataContract]
    public class RequestGetApiLog
    {
        /// <summary>
        /// Defaults to page 1 when the client sends no page number.
        /// </summary>
        [DataMember(Order = 1)]
        public int PageNumber { get; set; } = 1;

        /// <summary>
        /// Default page size of 10, used when the client sends no size.
        /// </summary>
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
                // Values above 50 are capped, so 80 becomes 50 while 30 stays 30. Anything at or
                // below the cap, including zero or negatives, is stored unchanged.
                _pageSize = value > maxPageSize ? maxPageSize : value;
            }
        }


    }
}
