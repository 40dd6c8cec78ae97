/*
 * Local store for goals. Create takes an optional goal ID and returns the row, and goals are read
 * by body metric type. It can also set PendingUpdate on one goal by its ID, or delete every goal.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using bravivan.mobile.data.Database.Model;

namespace bravivan.mobile.data;

public interface IGoalDatabaseService
{
    Task<GoalDbModel> CreateAsync(Guid? goalId, Guid userId, Guid? cloudUserId, byte bodyMetricTypeId, float startValue, float targetValue, DateTime startDate, DateTime? completedDate);
    Task DeleteAllAsync();
    Task<List<GoalDbModel>> GetGoalsAsync(int bodyMetricTypeId);
    Task<GoalDbModel> UpdatePendingStatusAsync(Guid goalId, bool pendingUpdate);
}
