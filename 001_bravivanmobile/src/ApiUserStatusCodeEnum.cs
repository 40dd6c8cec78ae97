/*
 * Named user API outcomes starting at 1, so the default value zero matches no member.
 */
namespace bravivan.mobile
{
    public enum ApiUserStatusCodeEnum
    {
        Success = 1,
        InvalidInput = 2,
        UserAlreadyExist = 3,
        UserNotFound = 4
    }

}
