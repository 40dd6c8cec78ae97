/*
 * Contracts for application logs. AppLogModel is the full record returned to readers.
 * RequestCreateAppLog carries only the message, the level and the exception text needed to write
 * one. RequestGetAppLog filters by a list of level ids and returns results a page at a time. The
 * record's id, timestamp, application name, kiosk and user fields are not part of the create
 * request.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Logging
{
    [DataContract]
    public class AppLogModel
    {
        [DataMember(Order = 1)]
        public int Id { get; set; }
        [DataMember(Order = 2)]
        public string Message { get; set; }
        [DataMember(Order = 3)]
        public string Level { get; set; }
        /// <summary>
        /// LevelId is a byte, so level codes run from 0 to 255; it travels alongside the Level
        /// string.
        /// </summary>
        [DataMember(Order = 4)]
        public byte LevelId { get; set; }
        [DataMember(Order = 5)]
        public string TimeStamp { get; set; }
        [DataMember(Order = 6)]
        public string Exception { get; set; }
        [DataMember(Order = 7)]
        public string ApplicationName { get; set; }
        [DataMember(Order = 8)]
        public string KioskId { get; set; }
        [DataMember(Order = 9)]
        public string UserId { get; set; }
    }

    [DataContract]
    public class RequestCreateAppLog
    {
        [DataMember(Order = 1)]
        public string Message { get; set; }
        [DataMember(Order = 2)]
        public byte LevelId { get; set; }
        [DataMember(Order = 3)]
        public string Exception { get; set; }

    }

    [DataContract]
    public class RequestGetAppLog
    {
        [DataMember(Order = 1)]
        public List<byte> LevelIds { get; set; }

        [DataMember(Order = 2)]
        public int PageNumber { get; set; } = 1;

        /// <summary>
        /// Backing field for PageSize; it starts at 10 when the request is built with new.
        /// </summary>
        private int _pageSize = 10;
        private const int maxPageSize = 50;

        [DataMember(Order = 3)]
        public int PageSize
        {
            get
            {
                return _pageSize;
            }
            set
            {
                // Only the upper bound is enforced: 120 is stored as 50, while 30, 0 or a negative
                // number is stored as given.
                _pageSize = value > maxPageSize ? maxPageSize : value;
            }
        }
    }
}
