/*
 * API call that uploads a user profile photo from a CreateUserProfilePhotoRequest.
 */
using System.Threading.Tasks;
using bravivan.shared.api.contract.model;
using bravivan.shared.api.contract.model.User;

namespace bravivan.mobile.data;

public interface IProfilePhotoApiService
{
    Task<Response<EmptyDataResponse>> CreateAsync(CreateUserProfilePhotoRequest request);
}
