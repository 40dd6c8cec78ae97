/*
 * Rates a diastolic/systolic pair by finding the first RatingConfig.BloodPressure band whose four
 * inclusive bounds contain both values, falling back to Yellow. GetWheelProperties reads the
 * DiastolicPressure and SystolicPressure properties, which must be set first. It builds a fixed
 * 73-segment wheel in the order Green, Amber, Yellow and Red. It then places the reading inside
 * the block of its own colour, in proportion to how far it lies into that colour's range.
 */
using bravivan.shared.constant.enums;
using System.Linq;

namespace bravivan.shared.metric
{
    public class BloodPressureWheelGenerator : IBloodPressureWheelGenerator
    {
        public float DiastolicPressure { get; set; }
        public float SystolicPressure { get; set; }
        public MeasurementColour GetRatingColour(float diastolicValue, float systolicValue)
        {
            var rating = RatingConfig.BloodPressure.FirstOrDefault(m => m.DiastolicValueFrom <= diastolicValue && m.DiastolicValueTo >= diastolicValue && m.SystolicValueFrom <= systolicValue && m.SystolicValueTo >= systolicValue);
            if (rating == null)
            {
                return MeasurementColour.Yellow;
            }
            return rating.Colour;
        }
        public string GetRatingColourCode(float diastolicValue, float systolicValue)
        {
            return EnumAttributes.Get<MeasurementColourCodeAttribute>(GetRatingColour(diastolicValue, systolicValue)).ColourCode;
        }
        public WheelProperties GetWheelProperties()
        {
            // A pair with either side at zero is treated as absent, so both sides become 0 before
            // rating and positioning.
            if (DiastolicPressure == 0)
            {
                SystolicPressure = 0;
            }
            else if (SystolicPressure == 0)
            {
                DiastolicPressure = 0;
            }
            var wheelProperties = new WheelProperties();
            wheelProperties.Min = 0;
            wheelProperties.Max = 73;
            // The value colour uses the possibly zeroed pressures, so a 0/0 pair is Yellow unless
            // some band's ranges include zero.
            wheelProperties.ValueColour = GetRatingColourCode(DiastolicPressure, SystolicPressure);
            var ratingColour = EnumAttributes.Get<MeasurementColourCodeAttribute>(MeasurementColour.Green).ColourCode;
            // The block sizes are 5 + 16 + 15 + 37 = 73, matching Max. Segment indexes run Green
            // 0–4, Amber 5–20, Yellow 21–35 and Red 36–72.
            for (var i = 0; i < 5; i++)
            {
                wheelProperties.ColourList.Add(ratingColour);
            }
            ratingColour = EnumAttributes.Get<MeasurementColourCodeAttribute>(MeasurementColour.Amber).ColourCode;
            for (var i = 0; i < 16; i++)
            {
                wheelProperties.ColourList.Add(ratingColour);
            }
            ratingColour = EnumAttributes.Get<MeasurementColourCodeAttribute>(MeasurementColour.Yellow).ColourCode;
            for (var i = 0; i < 15; i++)
            {
                wheelProperties.ColourList.Add(ratingColour);
            }
            ratingColour = EnumAttributes.Get<MeasurementColourCodeAttribute>(MeasurementColour.Red).ColourCode;
            for (var i = 0; i < 37; i++)
            {
                wheelProperties.ColourList.Add(ratingColour);
            }

            // Six fixed labels spread around the wheel. They are not computed from RatingConfig.
            wheelProperties.NumberList.Add("70/40");
            wheelProperties.NumberList.Add("85/55");
            wheelProperties.NumberList.Add("100/70");
            wheelProperties.NumberList.Add("120/80");
            wheelProperties.NumberList.Add("140/90");
            wheelProperties.NumberList.Add("170/95");

            // When no band contains the reading, the wheel is returned without setting Value.
            var userRating = RatingConfig.BloodPressure.FirstOrDefault(m => m.DiastolicValueFrom <= DiastolicPressure && m.DiastolicValueTo >= DiastolicPressure && m.SystolicValueFrom <= SystolicPressure && m.SystolicValueTo >= SystolicPressure);
            if (userRating == null)
            {
                return wheelProperties;
            }
            var val = 0;
            var maxVal = 0f;
            var startVal = 0f;
            // maxVal is the segment count of the user's colour block and startVal its starting
            // offset. These must match the segment loops above.
            switch (userRating.Colour)
            {
                case MeasurementColour.Red:
                    maxVal = 37f;
                    startVal = 36f;
                    break;
                case MeasurementColour.Yellow:
                    maxVal = 15f;
                    startVal = 21f;
                    break;
                case MeasurementColour.Amber:
                    maxVal = 16f;
                    startVal = 5f;
                    break;
                case MeasurementColour.Green:
                    maxVal = 5f;
                    startVal = 0f;
                    break;
            }
            // The colour's diastolic span is taken from its bands on the lowest systolic row, and
            // its systolic span from its bands on the lowest diastolic column. The user's colour
            // must have bands there, or Min/Max on the empty sequence throws.
            var minDiastolic = RatingConfig.BloodPressure.Min(m => m.DiastolicValueFrom);
            var minSystolic = RatingConfig.BloodPressure.Min(m => m.SystolicValueFrom);
            var diastolicFrom = RatingConfig.BloodPressure.Where(m => m.Colour == userRating.Colour && m.SystolicValueFrom == minSystolic).Min(m => m.DiastolicValueFrom);
            var diastolicTo = RatingConfig.BloodPressure.Where(m => m.Colour == userRating.Colour && m.SystolicValueFrom == minSystolic).Max(m => m.DiastolicValueTo);
            var systolicFrom = RatingConfig.BloodPressure.Where(m => m.Colour == userRating.Colour && m.DiastolicValueFrom == minDiastolic).Min(m => m.SystolicValueFrom);
            var systolicTo = RatingConfig.BloodPressure.Where(m => m.Colour == userRating.Colour && m.DiastolicValueFrom == minDiastolic).Max(m => m.SystolicValueTo);
            var diastolicDiff = DiastolicPressure - diastolicFrom;
            var systolicDiff = SystolicPressure - systolicFrom;
            // When only systolic has moved into the colour's range, the position comes from
            // systolic alone. For example, with a systolic span of 120–139, a reading of 130 and a
            // Yellow block of 15: 10 / 19 * 15 = 7.89, which truncates to 7.
            if (systolicDiff >= 0 && diastolicDiff <= 0)
            {
                val = (int)(systolicDiff / (systolicTo - systolicFrom) * maxVal);
            }
            else
            if (diastolicDiff >= 0 && systolicDiff <= 0)
            {
                val = (int)(diastolicDiff / (diastolicTo - diastolicFrom) * maxVal);
            }
            else
            {
                // When both sides are above, or both below, their starts, each side's truncated
                // position is computed and the two are averaged with integer division. For
                // example, (7 + 4) / 2 = 5.
                val = ((int)(systolicDiff / (systolicTo - systolicFrom) * maxVal) + (int)(diastolicDiff / (diastolicTo - diastolicFrom) * maxVal)) / 2;
            }
            // Adds the block's offset. A position of 7 within Yellow lands on segment 28.
            wheelProperties.Value = val + startVal;
            return wheelProperties;
        }
    }
}
