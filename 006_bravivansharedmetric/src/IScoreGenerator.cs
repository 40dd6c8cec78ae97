/*
 * One score item: it builds a BravivanScoreItemModel from measurements and optional previous and
 * last reading ids, and lists its body metric types.
 */
using System;
using System.Collections.Generic;

namespace bravivan.shared.metric
{
    public interface IScoreGenerator
    {
        BravivanScoreItemModel GetScore(List<BravivanScoreMeasurement> measurements, Guid? previousReadingId, Guid? lastReadingId);
        List<byte> GetBodyMetricTypes();
        void SetChangeFormatString();
        void CreateNewScoreItemInstance();
    }
}
