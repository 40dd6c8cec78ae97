/*
 * Draws a 0–12 phase angle wheel without rating it. GetRatingColour takes no value and returns
 * RatingTrack, so ValueColour and all 75 strip segments share one colour code. No labels are
 * added, and Value carries MetricValue.
 */
using bravivan.shared.constant.enums;


namespace bravivan.shared.metric;

public class PhaseAngleWheelGenerator : IRatingWheelGenerator
{
    #region Properties
    public float MetricValue { get; set; }
    #endregion

    #region Public Methods
    public string GetRatingColourCode()
    {
        return GetRatingColour().Get<MeasurementColourCodeAttribute>().ColourCode;
    }

    public MeasurementColour GetRatingColour()
    {
        return MeasurementColour.RatingTrack;
    }

    public MeasurementColour GetColour()
    {
        return GetRatingColour();
    }

    public WheelProperties GetWheelProperties()
    {
        var result = new WheelProperties();

        result.Min = 0;
        result.Max = 12;

        //Colours
        result.ValueColour = GetRatingColourCode();
        // The loop still emits 75 entries, the same strip length every other generator here
        // produces.
        for (int i = 1; i <= 75; i++)
        {
            var colourData = GetRatingColourCode();
            result.ColourList.Add(colourData);
        }

        //Value
        result.Value = MetricValue;

        return result;
    }

    #endregion
}
