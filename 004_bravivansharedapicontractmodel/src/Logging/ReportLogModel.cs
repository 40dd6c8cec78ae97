/*
 * Contracts for report-generation logs. ReportLogModel is a stored entry that includes who created
 * it and when. RequestCreateReportLog carries the report details without those two fields.
 * RequestGetReportLog filters by facility and report name and returns results a page at a time.
 */
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model.Logging
{
    [DataContract]
    public class ReportLogModel
    {
        [DataMember(Order = 1)]
        public string ReportLogId { get; set; }
        [DataMember(Order = 2)]
        public string Email { get; set; }
        [DataMember(Order = 3)]
        public string Facility { get; set; }
        [DataMember(Order = 4)]
        public string ReportName { get; set; }
        /// <summary>
        /// Year and Month are nullable ints with no range check here, so a Month of 13 is carried
        /// as given.
        /// </summary>
        [DataMember(Order = 5)]
        public int? Year { get; set; }
        [DataMember(Order = 6)]
        public int? Month { get; set; }
        /// <summary>
        /// PDF and CSV are separate nullable flags, so either, both or neither may be set, and null
        /// stays distinct from false.
        /// </summary>
        [DataMember(Order = 7)]
        public bool? PDF { get; set; }
        [DataMember(Order = 8)]
        public bool? CSV { get; set; }
        [DataMember(Order = 9)]
        public string CreatedByUser { get; set; }
        [DataMember(Order = 10)]
        public string CreatedDate { get; set; }
    }

    [DataContract]
    public class RequestCreateReportLog
    {
        [DataMember(Order = 1)]
        public string Email { get; set; }
        [DataMember(Order = 2)]
        public string Facility { get; set; }
        [DataMember(Order = 3)]
        public string ReportName { get; set; }
        [DataMember(Order = 4)]
        public int? Year { get; set; }
        [DataMember(Order = 5)]
        public int? Month { get; set; }
        [DataMember(Order = 6)]
        public bool? PDF { get; set; }
        [DataMember(Order = 7)]
        public bool? CSV { get; set; }
    }

    [DataContract]
    public class RequestGetReportLog
    {
        /// <summary>
        /// Both filters are plain strings, so null and empty are distinct values on this type.
        /// </summary>
        [DataMember(Order = 1)]
        public string Facility { get; set; }
        [DataMember(Order = 2)]
        public string ReportName { get; set; }

        [DataMember(Order = 3)]
        public int PageNumber { get; set; } = 1;

        private int _pageSize = 10;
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
                // Clamp to at most 50: 200 gives 50 and 20 stays 20.
                _pageSize = value > maxPageSize ? maxPageSize : value;
            }
        }
    }
}
