/*
 * Forwards goal creation to the gRPC user goal service. Any thrown exception is turned into a
 * Response through BaseApiService.HandleException.
 */
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.service.MobileApi;
using bravivan.shared.api.contract.model.User;



namespace bravivan.mobile.data
{
    public class GoalApiService : BaseApiService, IGoalApiService
    {
        private readonly IUserGoalService _goalService;
        public GoalApiService(IUserGoalService goalService)
        {
            _goalService = goalService;
        }
        public async Task<Response<EmptyDataResponse>> CreateAsync(CreateUserGoalRequest request)
        {
            try
            {
                // A null reply is returned as is here, not converted to an exception as in
                // EmailVerifyApiService.
                return await _goalService.CreateGoalAsync(request);
            }
            catch (Exception ex)
            {
                return HandleException<EmptyDataResponse>(ex);

            }
        }
    }
}
