namespace bravivan.shared.constant.enums
{
    /// <summary>
    /// Each member needs a MeasurementColourCode attribute; reading one without it returns null.
    /// </summary>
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
    }
}
