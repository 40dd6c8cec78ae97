/*
 * Contract to send a verification email and to verify an email with its token.
 */
using bravivan.mobile.model;

namespace bravivan.mobile
{
    public interface IEmailVerifyService
    {

        Task<BaseTabletModel<EmptyTabletModel>> SendEmailAddressVerifyEmailAsync(string email);
        Task<BaseTabletModel<EmptyTabletModel>> VerifyEmailAsync(string email, string token);

    }
}
