/*
 * Creates body-metric goals locally first. Then, when online and the local user has a cloud id, it
 * pushes them to the API and clears the goal's pending flag only after the upload succeeds. Goals
 * that are not uploaded stay in the local database with the flag still set. Reading goals uses
 * only the local database, mapped to model goals through AutoMapper.
 */
using AutoMapper;
using bravivan.mobile.data;
using bravivan.shared.api.contract.model;
using Sentry;

namespace bravivan.mobile
{
    public class GoalService : IGoalService
    {
        private IGoalApiService _goalApiService;
        private IUserDatabaseService _userDatabaseService;
        private IGoalDatabaseService _goalDatabaseService;
        private IMapper _mapper;
        private IInternetService _internetService;

        public GoalService(IGoalApiService goalApiService, IUserDatabaseService userDatabaseService, IGoalDatabaseService goalDatabaseService, IMapper mapper, IInternetService internetService)
        {
            _goalApiService = goalApiService;
            _userDatabaseService = userDatabaseService;
            _goalDatabaseService = goalDatabaseService;
            _mapper = mapper;
            _internetService = internetService;
        }

        public async Task<Response<EmptyDataResponse>> CreateGoalAsync(byte bodyMetricTypeId, float startValue, float targetValue)
        {
            try
            {
                var user = await _userDatabaseService.GetUserAsync();
                // user.UserId is read without a null check, so a missing local user throws and is
                // captured by the catch, which reports a failure.
                var goal = await _goalDatabaseService.CreateAsync(null, user.UserId, user?.CloudUserId, bodyMetricTypeId, startValue, targetValue, DateTime.UtcNow, completedDate: null);
                if (await _internetService.IsInternetConnected() && user?.CloudUserId != null)
                {
                    // The API gets the creation time as a day-month-year string in UTC. It comes
                    // from a second UtcNow read, so it may differ by a few moments from the local
                    // record's timestamp.
                    var request = new shared.api.contract.model.User.CreateUserGoalRequest() { BodyMetricTypeId = bodyMetricTypeId, CreatedDate = DateTime.UtcNow.ToString("dd-MM-yyyy HH:mm:ss"), StartValue = startValue, TargetValue = targetValue };
                    request.UserId = user.CloudUserId.Value.ToString();

                    var result = await _goalApiService.CreateAsync(request);
                    // Only a successful upload clears the pending flag. On failure the goal stays
                    // pending locally and the API failure is returned to the caller.
                    if (result.IsSuccessful)
                    {
                        await _goalDatabaseService.UpdatePendingStatusAsync(goal.GoalId, false);
                    }
                    return result;
                }
            }
            catch (Exception error)
            {
                SentrySdk.CaptureException(error);
                return Response<EmptyDataResponse>.Fail("Unknown", (int)ApiInternalStatusCode.Unknown, true);
            }

            // Reached when offline or when there is no cloud id, reported as success because the
            // goal is kept locally.
            return Response<EmptyDataResponse>.Success();
        }

        public async Task<List<model.Goal>> GetGoalsAsync(byte bodyMetricTypeId)
        {
            var response = await _goalDatabaseService.GetGoalsAsync(bodyMetricTypeId);
            // Maps the local goal records into the mobile model list, and no API call is made
            // here.
            return _mapper.Map<List<model.Goal>>(response);
        }
    }
}
