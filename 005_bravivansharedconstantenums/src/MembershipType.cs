/*
 * Byte codes for kinds of membership, starting at 1, so the default 0 names none.
 */
namespace bravivan.shared.constant.enums
{
    public enum MembershipType : byte
    {
        AllUser = 1,
        Period = 2,
        Repeating = 3,
        OneTime = 4
    }
}
