/*
 * API call that creates a user goal from a CreateUserGoalRequest.
 */
using System.Threading.Tasks;
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.User;

namespace bravivan.mobile.data;

public interface IGoalApiService
{
    Task<Response<EmptyDataResponse>> CreateAsync(CreateUserGoalRequest request);
}
