/*
 * Holds a settable list of IScoreGenerator instances and produces one BravivanScoreModel.
 */
using System.Collections.Generic;

namespace bravivan.shared.metric
{
    public interface IBravivanScoreGenerator
    {
        List<IScoreGenerator> ScoreGenerators { get; set; }
        BravivanScoreModel GetScore();
    }
}
