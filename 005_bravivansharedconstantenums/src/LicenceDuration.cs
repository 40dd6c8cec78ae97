/*
 * Byte codes for how a licence is limited; None (0) is also the default value.
 */
namespace bravivan.shared.constant.enums
{
    public enum LicenceDuration : byte
    {
        None = 0,
        TimePeriod = 1,
        Duration = 2
    }
}
