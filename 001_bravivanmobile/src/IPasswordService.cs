/*
 * Asynchronous contract that starts the forgotten-password flow for an email address.
 */
using bravivan.mobile.model;

namespace bravivan.mobile
{
    public interface IPasswordService
    {
        Task<BaseTabletModel<EmptyTabletModel>> ForgotPasswordAsync(string email);

    }
}
