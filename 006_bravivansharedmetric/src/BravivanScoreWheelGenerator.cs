/*
 * Colours a fixed 0–1000 score wheel from RatingConfig.BodiraxScore. The first inclusive interval
 * that holds a value decides the colour, with RatingHealthy as the fallback. GetWheelProperties
 * fills ValueColour and 75 strip colours but sets no labels or Value.
 */
using System.Linq;
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric
{
    public class BravivanScoreWheelGenerator : IBravivanScoreWheelGenerator
    {
        #region Properties
        public float MetricValue { get; set; }
        #endregion

        #region Public Methods
        public MeasurementColour GetRatingColour(float metricValue)
        {
            var interval = RatingConfig.BodiraxScore.FirstOrDefault(m => m.MetricValueFrom <= metricValue && m.MetricValueTo >= metricValue);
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
            result.Max = 1000; 

            //Colours
            result.ValueColour = GetRatingColourCode(MetricValue);
            // 1000 / 75 puts segments about 13.33 apart; the clamp keeps float rounding on the
            // last sample from going past Max.
            float step = result.Max / 75;
            for (int i = 1; i <= 75; i++)
            {
                var value = i * step;
                value = value > result.Max ? result.Max : value;
                // The cast truncates, so 13.33 is rated as 13 and 26.67 as 26.
                var colourData = GetRatingColourCode((int)value);
                result.ColourList.Add(colourData);
            }

            return result;
        }

        #endregion
    }
}
