/*
 * Contracts for login logs. LoginLogModel is one recorded login attempt. RequestCreateLoginLog
 * carries the attempt details for writing one. RequestGetLoginLog filters by client ids and
 * outcome and returns results a page at a time. IsFail is a nullable bool in all three types, so
 * it has three states: true, false, or not given.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Logging
{
    [DataContract]
    public class LoginLogModel
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
        [DataMember(Order = 2)]
        public string Username { get; set; }
        [DataMember(Order = 3)]
        public string ClientId { get; set; }
        [DataMember(Order = 4)]
        public string IpAddress { get; set; }
        [DataMember(Order = 5)]
        public string CreatedDate { get; set; }
        [DataMember(Order = 6)]
        public string KioskId { get; set; }
        [DataMember(Order = 7)]
        public bool? IsFail { get; set; }
        /// <summary>
        /// LoginLogId comes last (Order 8) even though it names the record; moving it would change
        /// the serialized order that peers expect.
        /// </summary>
        [DataMember(Order = 8)]
        public string LoginLogId { get; set; }
    }

    [DataContract]
    public class RequestCreateLoginLog
    {
        [DataMember(Order = 1)]
        public string UserId { get; set; }
        [DataMember(Order = 2)]
        public string Username { get; set; }
        [DataMember(Order = 3)]
        public string ClientId { get; set; }
        [DataMember(Order = 4)]
        public string IpAddress { get; set; }
        [DataMember(Order = 5)]
        public string KioskId { get; set; }
        [DataMember(Order = 6)]
        public bool? IsFail { get; set; }
    }

    [DataContract]
    public class RequestGetLoginLog
    {
        [DataMember(Order = 1)]
        public List<string> ClientIds { get; set; }
        /// <summary>
        /// In the query, a null IsFail means the outcome is not specified, which is different from
        /// false.
        /// </summary>
        [DataMember(Order = 2)]
        public bool? IsFail { get; set; }

        [DataMember(Order = 3)]
        public int PageNumber { get; set; } = 1;

        private int _pageSize = 10;
        /// <summary>
        /// Upper limit that the PageSize setter applies.
        /// </summary>
        private const int maxPageSize = 50;

        [DataMember(Order = 4)]
        public int PageSize
        {
            get
            {
                return _pageSize;
            }
            set
            {
                // Clamp: 51 becomes 50; smaller values, including 0, are kept as given.
                _pageSize = value > maxPageSize ? maxPageSize : value;
            }
        }
    }
}
