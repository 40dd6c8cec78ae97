/*
 * Each display colour carries its hex code in a MeasurementColourCode attribute, read through the
 * EnumAttributes.Get extension; for example,
 * MeasurementColour.Red.Get<MeasurementColourCodeAttribute>().ColourCode gives "#db2518". Values
 * start at 1, so an unset (0) value has no member to read.
 */
namespace bravivan.shared.constant.enums
{
    public enum MeasurementColour
    {
        [MeasurementColourCode("#38A9EF")]
        Blue = 1,
        [MeasurementColourCode("#15b54e")]
        Green = 2,
        [MeasurementColourCode("#f7db00")]
        Yellow = 3,
        [MeasurementColourCode("#db2518")]
        Red = 4,
        [MeasurementColourCode("#661c14")]
        DarkRed = 5,
        [MeasurementColourCode("#f39c12")]
        Amber = 6,
        [MeasurementColourCode("#2ecc71")]
        RatingHealthy = 7,
        [MeasurementColourCode("#e67e22")]
        RatingImprove = 8,
        [MeasurementColourCode("#1e88e5")]
        RatingExcellent = 9,
        [MeasurementColourCode("#7e57c2")]
        RatingTrack = 10,
        [MeasurementColourCode("#43a047")]
        Healthy = 11,
        [MeasurementColourCode("#a5d6a7")]
        HealthyWeak = 12,
        [MeasurementColourCode("#e0e0e0")]
        Light = 13,
        [MeasurementColourCode("#424242")]
        Dark = 14,
    }
}
