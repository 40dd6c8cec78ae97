/*
 * Declares API calls that log a user in by email and password, set a new password for a user id,
 * and update name, birth date and integer gender. UserSourceEnum is stored as a short, with Tablet
 * as 1 and Mobile as 2.
 */
using bravivan.shared.api.contract.model.Identity;
using bravivan.shared.api.contract.model;

namespace bravivan.mobile.data;

public interface IUserApiService
{
    Task<Response<GetDataResponse>> LoginUserAsync(string email, string password);
    Task<Response<EmptyDataResponse>> SetPasswordAsync(Guid userId, string newPassword);
    Task<Response<GetDataResponse>> UpdateAsync(Guid userId, string firstName, string lastName, DateTime dateOfBirth, int gender);
}

public enum UserSourceEnum : short
{
    Tablet = 1,
    Mobile = 2
}
