/*
 * Asynchronous contract to check whether an email may register, and to register a user with names,
 * birth date and numeric gender.
 */
using bravivan.mobile.model;

namespace bravivan.mobile
{
    public interface IUserClientService
    {
        Task<BaseTabletModel<EmptyTabletModel>> ValidateEmailToRegister(string email);

        Task<BaseTabletModel<EmptyTabletModel>> RegisterUserAsync(string email, string password, string firstName,
            string lastName, DateTime dateOfBirth, int gender);

    }
}
