/*
 * Byte codes, from 1, for readings outside body composition, such as blood pressure.
 */
namespace bravivan.shared.constant.enums
{
    public enum ReadingType : byte
    {
        BloodPressure = 1,
        Cholesterol = 2,
        RestingHeartRate = 3
    }
}
