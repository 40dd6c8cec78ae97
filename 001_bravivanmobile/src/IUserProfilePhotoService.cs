/*
 * Contract to get profile photo bytes, optionally as a thumbnail, and to update the photo from a
 * file name.
 */
using bravivan.mobile.model;

namespace bravivan.mobile
{
    public interface IUserProfilePhotoService
    {
        Task<byte[]> GetAsync(bool thumbnail);
        Task<BaseTabletModel<User>> UpdateAsync(string fileName);
    }
}
