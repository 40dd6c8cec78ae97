/*
 * Contracts for website request logs. RequestCreateWebSiteLog carries the area, controller, action
 * and IP address. RequestGetWebSiteLog pages through entries. WebSiteLogModel is the stored entry
 * and adds an event id and an insertion date. These types have the same shape as the audit log
 * types, minus the user id and the JSON payload.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Logging
{
    [DataContract]
    public class RequestCreateWebSiteLog
    {
        [DataMember(Order = 1)]
        public string AreaName { get; set; }
        [DataMember(Order = 2)]
        public string ControllerName { get; set; }
        [DataMember(Order = 3)]
        public string ActionName { get; set; }
        [DataMember(Order = 4)]
        public string IpAddress { get; set; }

    }

    [DataContract]
    public class RequestGetWebSiteLog
    {
        [DataMember(Order = 1)]
        public int PageNumber { get; set; } = 1;

        /// <summary>
        /// Backing field for PageSize, starting at 10 for a newly constructed request.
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
                // Only values above 50 are changed: 64 becomes 50, and 0 or a negative value is
                // kept as given.
                _pageSize = value > maxPageSize ? maxPageSize : value;
            }
        }
    }

    [DataContract]
    public class WebSiteLogModel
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
        public string EventId { get; set; }
        [DataMember(Order = 6)]
        public string InsertedDate { get; set; }
    }
}
