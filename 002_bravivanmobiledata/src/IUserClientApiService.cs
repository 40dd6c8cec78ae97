/*
 * Declares API calls that look up a user by email and create a user from credentials and profile
 * fields, with gender passed as an int.
 */
using bravivan.shared.api.contract.model.Identity;
using bravivan.shared.api.contract.model;

namespace bravivan.mobile.data;

public interface IUserClientApiService
{
    Task<Response<GetDataResponse>> GetByEmailAsync(string email);
    Task<Response<GetDataResponse>> CreateAsync(string email, string password, string firstName, string lastName, DateTime dateOfBirth, int gender);
}
