/*
 * Nests score data three levels deep: a BravivanScoreModel holds a list of BravivanScoreItemModel
 * entries, and each entry holds a list of BravivanScoreMetricItemModel values. None of the classes
 * computes anything. Each number sits beside a display string that starts empty and is set on its
 * own, so the two drift apart if only one is updated.
 */
using System.Collections.Generic;

namespace bravivan.shared.metric
{

    public class BravivanScoreModel
    {
        public float TotalScore { get; set; }
        public string TotalScoreAsStr { get; set; } = string.Empty;
        public string ScoreDateAsStr { get; set; } = string.Empty;
        public DateTime ScoreDate { get; set; }
        public string ChangeStyle { get; set; } = string.Empty;
        public float Change { get; set; }
        public string ChangeAsStr { get; set; } = string.Empty;
        /// <summary>
        /// Has no initializer, so it is null until set; WheelProperties.SetEmpty can fill it with a
        /// default 0 to 150 dial.
        /// </summary>
        public WheelProperties WheelProperty { get; set; }
        public List<BravivanScoreItemModel> Scores { get; set; } = new List<BravivanScoreItemModel>();
        public Guid? ReadingId { get; set; }
    }

    public class BravivanScoreItemModel
    {
        public int? Score { get; set; }
        public string UnitSymbol { get; set; } = string.Empty;
        public string MetricName { get; set; } = string.Empty;
        public string ClassName { get; set; } = string.Empty;
        public string MetricLabel { get; set; } = string.Empty;
        public string MetricLabelLocalisation { get; set; } = string.Empty;
        public string LastValueAsStr { get; set; } = string.Empty;
        /// <summary>
        /// Rectangular two-dimensional array with no initializer, so it is null until assigned; its
        /// dimensions are not fixed here.
        /// </summary>
        public string[,] Changes { get; set; }
        public List<BravivanScoreMetricItemModel> MetricItems { get; set; } = new List<BravivanScoreMetricItemModel>();
        /// <summary>
        /// Only stored; nothing in these classes orders Scores by it.
        /// </summary>
        public int SortIndex { get; set; }
    }

    public class BravivanScoreMetricItemModel
    {
        public float? Change { get; set; }
        public float? LastValue { get; set; }
        public float? PreviousValue { get; set; }
        public string ChangeStr { get; set; } = string.Empty;
        public string LastValueStr { get; set; } = string.Empty;
        public string PreviousValueStr { get; set; } = string.Empty;
    }
}
