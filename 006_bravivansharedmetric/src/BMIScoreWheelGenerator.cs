/*
 * Rates a value against RatingConfig.WeightRating and lays it on a fixed 0–50 wheel.
 * GetRatingColour takes the first interval whose inclusive range holds the value, or RatingHealthy
 * if none does. GetRatingColourCode turns that colour into a code, and GetWheelProperties uses it
 * for MetricValue and for each strip segment.
 */
using System;
using System.Linq;
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric;

public class BMIScoreWheelGenerator : IRatingWheelGenerator
{
    #region Properties
    public float MetricValue { get; set; }
    #endregion

    #region Public Methods
    public string GetRatingColourCode(float metricValue)
    {
        return GetRatingColour(metricValue).Get<MeasurementColourCodeAttribute>().ColourCode;
    }

    public MeasurementColour GetRatingColour(float metricValue)
    {
        // Ranges are inclusive at both ends, so a value on a shared boundary takes the interval
        // listed first.
        var interval = RatingConfig.WeightRating.FirstOrDefault(m => m.MetricValueFrom <= metricValue && m.MetricValueTo >= metricValue);
        return interval == null ? MeasurementColour.RatingHealthy : interval.Colour;
    }

    public WheelProperties GetWheelProperties()
    {
        var result = new WheelProperties();

        result.Min = 0;
        result.Max = 50;

        //Numbers
        const decimal step = 8.333333333333333333333333333M;
        for (int i = 0; i < 6; i++)
        {
            // Labels are 50/6 apart and rounded to 0, 8, 17, 25, 33, 42, so the last label stays
            // below Max.
            result.NumberList.Add(Convert.ToInt32(i * step).ToString());
        }

        //Colours
        result.ValueColour = GetRatingColourCode(MetricValue);
        // 50 / 75 puts samples about 0.67 apart, from 0.67 up to 50.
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
