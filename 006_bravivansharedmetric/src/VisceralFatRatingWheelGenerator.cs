/*
 * Rates visceral fat against RatingConfig.VisceralFatRating on a fixed 0–59 wheel. The first
 * interval whose inclusive range holds the value decides the colour, with RatingHealthy when none
 * does. GetWheelProperties uses it for MetricValue and for 75 strip samples.
 */
using System;
using System.Linq;
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric;

public class VisceralFatRatingWheelGenerator : IRatingWheelGenerator
{
    #region Properties
    public float MetricValue { get; set; }
    #endregion

    #region Public Methods
    public MeasurementColour GetRatingColour(float metricValue)
    {
        var interval = RatingConfig.VisceralFatRating.FirstOrDefault(m => m.MetricValueFrom <= metricValue && m.MetricValueTo >= metricValue);
        return interval == null ? MeasurementColour.RatingHealthy : interval.Colour;
    }

    public string GetRatingColourCode(float metricValue)
    {
        return GetRatingColour(metricValue).Get<MeasurementColourCodeAttribute>().ColourCode;
    }

    public WheelProperties GetWheelProperties()
    {
        var result = new WheelProperties();

        result.Min = 0;
        result.Max = 59;

        //Numbers
        const decimal step = 9.833333333333333333333333333M;
        for (int i = 0; i < 6; i++)
        {
            // The step is 59 / 6, and rounding gives 0, 10, 20 and so on up to 49, one step below
            // Max.
            result.NumberList.Add(Convert.ToInt32(i * step).ToString());
        }

        //Colours
        result.ValueColour = GetRatingColourCode(MetricValue);
        // 59 / 75 puts samples about 0.79 apart, from about 0.79 up to 59.
        float step2 = result.Max / 75;
        for (int i = 1; i <= 75; i++)
        {
            var value = i * step2;
            var colourData = GetRatingColourCode(value);
            result.ColourList.Add(colourData);
        }

        //Value
        result.Value = MetricValue;

        return result;
    }

    #endregion
}
