/*
 * Day, month and year units stored as a byte; the default value 0 matches no member.
 */
namespace bravivan.shared.constant.enums
{
    public enum DurationType : byte
    {
       Day=1,
       Month=2,
       Year=3
    }
}
