/*
 * Base for wheels scaled to the value itself. Subclasses supply GetRatingColour, and
 * GetWheelProperties spans 0 to twice MetricValue. It rates MetricValue for ValueColour and 75
 * evenly spaced samples for the strip.
 */
using System;
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric;

public abstract class RatingWheelGenerator : IRatingWheelGenerator
{
    #region Properties
    public float MetricValue { get; set; }
    #endregion

    #region Public Methods
    public abstract MeasurementColour GetRatingColour(float metricValue);

    public string GetRatingColourCode(float metricValue)
    {
        return GetRatingColour(metricValue).Get<MeasurementColourCodeAttribute>().ColourCode;
    }

    public WheelProperties GetWheelProperties()
    {
        // Labels go in thirds of MetricValue; a MetricValue of 0 gives Max 0, all labels 0 and
        // every sample rated at 0.
        float step = MetricValue / 6;

        var result = new WheelProperties();

        result.Min = 0;
        // Twice the value itself, e.g. 7.8 gives Max 15.6 and labels reaching 13.
        result.Max = MetricValue * 2;

        //Numbers
        for (int i = 0; i < 6; i++)
        {
            result.NumberList.Add(Convert.ToInt32((i * step) * 2).ToString());
        }

        //Colours
        result.ValueColour = GetRatingColourCode(MetricValue);
        // Spacing is Max / 75, so segment 75 lands on Max, give or take float rounding.
        float step2 = (result.Max) / 75f;
        for (int i = 1; i <= 75; i++)
        {
            
            var value2 = i * step2;
            var colourData = GetRatingColourCode(value2);
            result.ColourList.Add(colourData);
        }

        //Value
        result.Value = MetricValue;

        return result;
    }
    #endregion
}
