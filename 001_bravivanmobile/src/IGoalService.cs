/*
 * Contract to create a goal for a body metric type id from start and target values, and to list
 * the goals for that id.
 */
using bravivan.mobile.model;
using bravivan.shared.api.contract.model;

namespace bravivan.mobile
{
    public interface IGoalService
    {
        Task<Response<EmptyDataResponse>> CreateGoalAsync(byte bodyMetricTypeId, float startValue, float targetValue);
        Task<List<Goal>> GetGoalsAsync(byte bodyMetricTypeId);
    }
}
