/*
 * Contract for account operations. It fetches the user, logs in from the database or with email
 * and password, and sets a password. It also updates profile fields and validates a password into
 * a string result.
 */
using bravivan.mobile.model;

namespace bravivan.mobile
{
    public interface IUserService
    {
        Task<BaseTabletModel<User>> GetUserAsync();
        Task<User> LoginFromDbAsync();
        Task<BaseTabletModel<User>> LoginUserAsync(string email, string password);
        Task<BaseTabletModel<EmptyTabletModel>> SetPasswordAsync(string password);
        Task<BaseTabletModel<User>> UpdateUserAsync(string firstName, string lastName, DateTime dateOfBirth, int gender);
        string ValidatePassword(string password);
    }
}
