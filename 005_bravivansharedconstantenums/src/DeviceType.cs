/*
 * Zero marks a status update, and the other values identify measurement sources.
 */
namespace bravivan.shared.constant.enums
{
    public enum DeviceType
    {
        StatusUpdate = 0,
        TanitaSC240 = 1,
        TanitaMC780 = 2,
        TanitaMC980 = 3,
        BloodPressure=26,
        Manual=28
    }
}
