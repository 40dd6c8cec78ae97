/*
 * Contracts for audit logs. AuditLogModel is a full entry with user, event id and insertion date.
 * RequestCreateAuditLog carries the area, controller, action, IP address and JSON payload for a
 * new entry. RequestGetAuditLog asks for one page of entries. JsonData is an opaque string here;
 * nothing in these types parses or checks it.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Logging
{
    [DataContract]
    public class AuditLogModel
    {
        [DataMember(Order = 1)]
        public string AreaName { get; set; }
        [DataMember(Order = 2)]
        public string ControllerName { get; set; }
        [DataMember(Order = 3)]
        public string ActionName { get; set; }
        [DataMember(Order = 4)]
        public string UserId { get; set; }
        [DataMember(Order = 5)]
        public string IpAddress { get; set; }
        [DataMember(Order = 6)]
        public string JsonData { get; set; }
        [DataMember(Order = 7)]
        public string EventId { get; set; }
        /// <summary>
        /// InsertedDate is a string, and this type does not fix its format.
        /// </summary>
        [DataMember(Order = 8)]
        public string InsertedDate { get; set; }
    }

    [DataContract]
    public class RequestCreateAuditLog
    {
        [DataMember(Order = 1)]
        public string AreaName { get; set; }
        [DataMember(Order = 2)]
        public string ControllerName { get; set; }
        [DataMember(Order = 3)]
        public string ActionName { get; set; }
        [DataMember(Order = 4)]
        public string IpAddress { get; set; }
        [DataMember(Order = 5)]
        public string JsonData { get; set; }

    }

    [DataContract]
    public class RequestGetAuditLog
    {
        /// <summary>
        /// PageNumber defaults to 1 and has no bounds check, so 0 or a negative value passes
        /// through unchanged.
        /// </summary>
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
                // The setter clamps from above only: 75 becomes 50 and 50 stays 50. Because the
                // property is the data member, a value written during deserialization also goes
                // through this clamp.
                _pageSize = value > maxPageSize ? maxPageSize : value;
            }
        }
    }
}
