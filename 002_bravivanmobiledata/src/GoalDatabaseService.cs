/*
 * Stores body-metric goals locally and marks which changes still need uploading. CreateAsync
 * either records a goal that arrives with a known GoalId, or creates or updates the user's open
 * goal for a metric type. GetGoalsAsync filters by metric type, and UpdatePendingStatusAsync sets
 * or clears the upload flag afterwards.
 */
using bravivan.mobile.data.Database;
using bravivan.mobile.data.Database.Model;
using Microsoft.EntityFrameworkCore;

namespace bravivan.mobile.data;

public class GoalDatabaseService : IGoalDatabaseService
{
    private MobileDbContext _dbcontext;

    public GoalDatabaseService(MobileDbContext dbcontext)
    {
        _dbcontext = dbcontext;
    }

    public Task<List<GoalDbModel>> GetGoalsAsync(int bodyMetricTypeId)
    {
        return _dbcontext.Goal.Where(m => m.BodyMetricTypeId == bodyMetricTypeId).ToListAsync();
    }

    public async Task<GoalDbModel?> UpdatePendingStatusAsync(Guid goalId, bool pendingUpdate)
    {
        var entity = await _dbcontext.Goal.FirstOrDefaultAsync(m => m.GoalId == goalId);

        if (entity is not null)
        {
            entity.PendingUpdate = pendingUpdate;
            await _dbcontext.SaveChangesAsync();
        }

        return entity;
    }

    public async Task DeleteAllAsync()
    {
        var goals = await _dbcontext.Goal.ToListAsync();
        _dbcontext.Goal.RemoveRange(goals);
        await _dbcontext.SaveChangesAsync();
    }


    public async Task<GoalDbModel> CreateAsync(Guid? goalId, Guid userId, Guid? cloudUserId, byte bodyMetricTypeId,
        float startValue, float targetValue, DateTime startDate, DateTime? completedDate)
    {
        GoalDbModel goal = null;

        // With a GoalId the call mirrors a known goal: if it is not stored it is inserted with
        // PendingUpdate false, and if it is already stored only CompletedDate is copied while the
        // other values stay as they are.
        if (goalId.HasValue)
        {
            goal = await _dbcontext.Goal.FirstOrDefaultAsync(a => a.GoalId == goalId);

            if (goal is null)
            {
                goal = new GoalDbModel()
                {
                    BodyMetricTypeId = bodyMetricTypeId,
                    GoalId = goalId.Value,
                    UserId = userId,
                    StartValue = startValue,
                    TargetValue = targetValue,
                    StartDate = startDate,
                    CloudUserId = cloudUserId,
                    PendingUpdate = false,
                    CompletedDate = completedDate
                };
                await _dbcontext.Goal.AddAsync(goal);
            }

            else
            {
                goal.CompletedDate = completedDate;
            }
        }
        else
        {
            // Without a GoalId, the open goal is the one for this user and metric type that has no
            // CompletedDate. For example, a call with target 70 on an open goal with target 75
            // changes only TargetValue to 70, and the start value and start date stay as they
            // were.
            goal = await _dbcontext.Goal.FirstOrDefaultAsync(a =>
                a.UserId == userId && a.BodyMetricTypeId == bodyMetricTypeId && !a.CompletedDate.HasValue);

            if (goal is null)
            {
                goal = new GoalDbModel()
                {
                    BodyMetricTypeId = bodyMetricTypeId,
                    GoalId = Guid.NewGuid(),
                    UserId = userId,
                    StartValue = startValue,
                    TargetValue = targetValue,
                    StartDate = startDate,
                    CloudUserId = cloudUserId,
                    PendingUpdate = false,
                    CompletedDate = null
                };
                await _dbcontext.Goal.AddAsync(goal);
            }
            else
            {
                // The flag is raised only for goals that already have a CloudUserId; a goal
                // created by this method always starts with PendingUpdate false.
                if (goal.CloudUserId.HasValue) goal.PendingUpdate = true;
                goal.TargetValue = targetValue;
            }
        }

        // One save covers both the insert path and the update path.
        await _dbcontext.SaveChangesAsync();
        
        return goal;
    }
}
