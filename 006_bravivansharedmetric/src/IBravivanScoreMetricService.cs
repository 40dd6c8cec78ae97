/*
 * Turns a list of readings into a list of BravivanScoreModel results.
 */
using System.Collections.Generic;

namespace bravivan.shared.metric;

public interface IBravivanScoreMetricService
{
    List<BravivanScoreModel> GetBravivanScore(List<Reading> readings);
}
