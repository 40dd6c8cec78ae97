/*
 * Turns stored body-composition readings into fat-mass view data: one index row per reading,
 * holding whole-body and per-segment fat values, their shares, the change from the neighbouring
 * reading, display strings and a rating colour, plus wheel models for goals and comparisons. Every
 * wheel comes from GetMetricWheel, which loads age, gender, fat mass, fat percentage and unit
 * formula into the single _wheelGenerator and then hands it to the base class's MetricWheel. That
 * generator is one shared field, so each caller sets all of its inputs just before reading a
 * colour or wheel from it. Two overlapping calls on the same service would overwrite each other's
 * inputs. Age and gender come from GlobalMetricShared, except where a request supplies the age.
 */
using System;
using bravivan.shared.constant.enums;
using System.Collections.Generic;
using System.Linq;

namespace bravivan.shared.metric
{
    public interface IFatMassMetricService : IBaseMetricService
    {
    }

    public class FatMassMetricService : BaseMetricService, IFatMassMetricService
    {
        private readonly IWheelGeneratorPercentage _wheelGenerator;

        public FatMassMetricService()
        {
            _wheelGenerator = new FatMassWheelGenerator();
            // The unit fields are copied from GlobalMetricShared once, when the service is built,
            // so a later change to the shared unit only shows up in a newly constructed service.
            UnitFormula = GlobalMetricShared.UnitFormula;
            UnitSymbol = GlobalMetricShared.UnitSymbol;
            UnitName = GlobalMetricShared.UnitName;
            InUnitName = "In " + GlobalMetricShared.UnitName;
            InUnitNameLocalisation = "shared.in." + GlobalMetricShared.UnitName;
            DecimalFormat = "0.00";
            DigitToRound = 2;
            Interval = 5;
            Label = "Fat Mass:";

            // These are the metric types this service reads. BodyWeight is listed because the fat
            // percentage is worked out against body weight.
            MetricTypes = new byte[]
            {
                (byte)BodyMetricType.LeftArmFatMass,
                (byte)BodyMetricType.RightArmFatMass,
                (byte)BodyMetricType.LeftLegFatMass,
                (byte)BodyMetricType.RightLegFatMass,
                (byte)BodyMetricType.TrunkFatMass,
                (byte)BodyMetricType.FatMass,
                (byte)BodyMetricType.BodyWeight
            }.ToList();

            // Height is needed for comparison because the compare view carries it beside the
            // wheel, although the fat-mass wheel itself is built only from fat mass, body weight
            // and age.
            CompareMetricTypes = new byte[]
            {
                (byte)BodyMetricType.FatMass,
                (byte)BodyMetricType.BodyWeight,
                (byte)BodyMetricType.Height
            }.ToList();

            // Goals need body weight as well, because a completed goal's wheel is rebuilt from its
            // target fat mass, with SecondaryMetricValue standing in as the weight.
            GoalMetricTypes = new byte[]
            {
                (byte)BodyMetricType.FatMass,
                (byte)BodyMetricType.BodyWeight
            }.ToList();

            TrackMetricTypes = new byte[]
            {
                (byte)BodyMetricType.FatMass
            }.ToList();
        }

        /// <summary>
        /// Builds one FatModel for each reading that has a FatMass value. A reading without one is
        /// skipped but is still looked at as the neighbour of the reading before it. The element at
        /// i+1 is treated as the previous reading, so the input is read newest first, and the
        /// result is re-sorted by Date ascending. T must be FatModel or a type FatModel casts to,
        /// otherwise Cast throws InvalidCastException when ToList materialises it.
        /// </summary>
        public List<T> GetIndexData<T>(List<Reading> readings) where T : class
        {
            var lstFatMass = new List<FatModel>();

            for (int i = 0; i < readings.Count(); i++)
            {
                var reading = readings[i];
                bool isLast = i + 1 == readings.Count();
                var weight = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.BodyWeight)?.BodyMetricValue;
                var fatMass = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.FatMass)?.BodyMetricValue;
                if (!fatMass.HasValue) continue;

                // Only the immediately following reading is consulted. For example, with readings
                // [A with fat mass, B without, C with fat mass], A gets a null PreviousFatMass
                // rather than C's value, and the last reading in the list gets null for every
                // Previous field.
                float? previousFatMass = !isLast ? readings[i + 1].Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.FatMass)?.BodyMetricValue : null;

                // FatPercentage compares fat mass with body weight from the same reading. A
                // reading without BodyWeight still produces a row, and a null weight is passed to
                // the helper.
                var fatModel = new FatModel()
                {
                    LeftArmFatMass = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.LeftArmFatMass)?.BodyMetricValue,
                    RightArmFatMass = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.RightArmFatMass)?.BodyMetricValue,
                    LeftLegFatMass = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.LeftLegFatMass)?.BodyMetricValue,
                    RightLegFatMass = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.RightLegFatMass)?.BodyMetricValue,
                    TrunkFatMass = reading.Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.TrunkFatMass)?.BodyMetricValue,
                    FatMass = fatMass.Value,
                    FatPercentage = MeasurementHelper.GetMetricPercentage(weight, fatMass),
                    PreviousLeftArmFatMass = !isLast ? readings[i + 1].Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.LeftArmFatMass)?.BodyMetricValue : null,
                    PreviousRightArmFatMass = !isLast ? readings[i + 1].Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.RightArmFatMass)?.BodyMetricValue : null,
                    PreviousLeftLegFatMass = !isLast ? readings[i + 1].Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.LeftLegFatMass)?.BodyMetricValue : null,
                    PreviousRightLegFatMass = !isLast ? readings[i + 1].Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.RightLegFatMass)?.BodyMetricValue : null,
                    PreviousTrunkFatMass = !isLast ? readings[i + 1].Measurements.FirstOrDefault(a => a.BodyMetricTypeId == (byte)BodyMetricType.TrunkFatMass)?.BodyMetricValue : null,
                    PreviousFatMass = previousFatMass,
                    Date = reading.CreatedDate
                };
                // Segment shares use the same helper and argument order as FatPercentage, but with
                // the whole-body FatMass in place of body weight, so they describe how the fat is
                // distributed rather than how much of the body is fat.
                fatModel.LeftArmFatMassPercentage = MeasurementHelper.GetMetricPercentage(fatModel.FatMass, fatModel.LeftArmFatMass);
                fatModel.RightArmFatMassPercentage = MeasurementHelper.GetMetricPercentage(fatModel.FatMass, fatModel.RightArmFatMass);
                fatModel.LeftLegFatMassPercentage = MeasurementHelper.GetMetricPercentage(fatModel.FatMass, fatModel.LeftLegFatMass);
                fatModel.RightLegFatMassPercentage = MeasurementHelper.GetMetricPercentage(fatModel.FatMass, fatModel.RightLegFatMass);
                fatModel.TrunkFatMassPercentage = MeasurementHelper.GetMetricPercentage(fatModel.FatMass, fatModel.TrunkFatMass);

                // The previous value goes first and the current value second, the same as for
                // FatMassChange. A change that comes back null or zero leaves the matching arrow
                // image unset below.
                fatModel.LeftArmFatMassChange = MeasurementHelper.GetMetricChange(fatModel.PreviousLeftArmFatMass, fatModel.LeftArmFatMass);
                fatModel.RightArmFatMassChange = MeasurementHelper.GetMetricChange(fatModel.PreviousRightArmFatMass, fatModel.RightArmFatMass);
                fatModel.LeftLegFatMassChange = MeasurementHelper.GetMetricChange(fatModel.PreviousLeftLegFatMass, fatModel.LeftLegFatMass);
                fatModel.RightLegFatMassChange = MeasurementHelper.GetMetricChange(fatModel.PreviousRightLegFatMass, fatModel.RightLegFatMass);
                fatModel.TrunkFatMassChange = MeasurementHelper.GetMetricChange(fatModel.PreviousTrunkFatMass, fatModel.TrunkFatMass);
                fatModel.FatMassChange = MeasurementHelper.GetMetricChange(fatModel.PreviousFatMass, fatModel.FatMass);

                // Masses and their changes go through the base GetLabel. The percentages below use
                // a fixed one-decimal format, and the date uses a fixed pattern in which MMM
                // follows the current culture's month names.
                fatModel.TrunkFatMassAsStr = GetLabel(fatModel.TrunkFatMass);
                fatModel.LeftArmFatMassAsStr = GetLabel(fatModel.LeftArmFatMass);
                fatModel.LeftLegFatMassAsStr = GetLabel(fatModel.LeftLegFatMass);
                fatModel.RightArmFatMassAsStr = GetLabel(fatModel.RightArmFatMass);
                fatModel.RightLegFatMassAsStr = GetLabel(fatModel.RightLegFatMass);
                fatModel.FatMassAsStr = GetLabel(fatModel.FatMass);
                fatModel.TrunkFatMassChangeAsStr = GetLabel(fatModel.TrunkFatMassChange);
                fatModel.LeftArmFatMassChangeAsStr = GetLabel(fatModel.LeftArmFatMassChange);
                fatModel.LeftLegFatMassChangeAsStr = GetLabel(fatModel.LeftLegFatMassChange);
                fatModel.RightArmFatMassChangeAsStr = GetLabel(fatModel.RightArmFatMassChange);
                fatModel.RightLegFatMassChangeAsStr = GetLabel(fatModel.RightLegFatMassChange);
                fatModel.FatMassChangeAsStr = GetLabel(fatModel.FatMassChange);
                fatModel.TrunkFatMassPercentageAsStr = fatModel.TrunkFatMassPercentage.ToString("0.0");
                fatModel.LeftArmFatMassPercentageAsStr = fatModel.LeftArmFatMassPercentage.ToString("0.0");
                fatModel.LeftLegFatMassPercentageAsStr = fatModel.LeftLegFatMassPercentage.ToString("0.0");
                fatModel.RightArmFatMassPercentageAsStr = fatModel.RightArmFatMassPercentage.ToString("0.0");
                fatModel.RightLegFatMassPercentageAsStr = fatModel.RightLegFatMassPercentage.ToString("0.0");
                fatModel.FatPercentageAsStr = fatModel.FatPercentage.ToString("0.0");
                fatModel.DateAsStr = fatModel.Date.ToString("dd-MMM-yyyy HH:mm");

                // An arrow is chosen only for a non-zero change with a value; null or exactly zero
                // leaves the image property untouched. Only the five segment changes get an arrow
                // here, not FatMassChange.
                if (fatModel.TrunkFatMassChange.HasValue && fatModel.TrunkFatMassChange.Value > 0) fatModel.TrunkFatMassChangeImage = "up-arw.png";
                else if (fatModel.TrunkFatMassChange.HasValue && fatModel.TrunkFatMassChange.Value < 0) fatModel.TrunkFatMassChangeImage = "down-arw.png";

                if (fatModel.LeftArmFatMassChange.HasValue && fatModel.LeftArmFatMassChange.Value > 0) fatModel.LeftArmFatMassChangeImage = "up-arw.png";
                else if (fatModel.LeftArmFatMassChange.HasValue && fatModel.LeftArmFatMassChange.Value < 0) fatModel.LeftArmFatMassChangeImage = "down-arw.png";

                if (fatModel.LeftLegFatMassChange.HasValue && fatModel.LeftLegFatMassChange.Value > 0) fatModel.LeftLegFatMassChangeImage = "up-arw.png";
                else if (fatModel.LeftLegFatMassChange.HasValue && fatModel.LeftLegFatMassChange.Value < 0) fatModel.LeftLegFatMassChangeImage = "down-arw.png";

                if (fatModel.RightArmFatMassChange.HasValue && fatModel.RightArmFatMassChange.Value > 0) fatModel.RightArmFatMassChangeImage = "up-arw.png";
                else if (fatModel.RightArmFatMassChange.HasValue && fatModel.RightArmFatMassChange.Value < 0) fatModel.RightArmFatMassChangeImage = "down-arw.png";

                if (fatModel.RightLegFatMassChange.HasValue && fatModel.RightLegFatMassChange.Value > 0) fatModel.RightLegFatMassChangeImage = "up-arw.png";
                else if (fatModel.RightLegFatMassChange.HasValue && fatModel.RightLegFatMassChange.Value < 0) fatModel.RightLegFatMassChangeImage = "down-arw.png";

                // All five generator inputs are reset for every reading before GetColour is
                // called, so no value from an earlier reading carries into this reading's colour.
                _wheelGenerator.Gender = GlobalMetricShared.Gender;
                _wheelGenerator.Mass = fatModel.FatMass.Value;
                _wheelGenerator.Percentage = fatModel.FatPercentage;
                _wheelGenerator.Age = GlobalMetricShared.Age;
                _wheelGenerator.UnitFormula = UnitFormula;
                fatModel.RatingColour = _wheelGenerator.GetColour().ToString();
                // The colour name picks the figure: Blue and Green share the green image, Yellow
                // gets amber, and any other name falls back to body-fat.png.
                fatModel.Image = (fatModel.RatingColour == "Blue" || fatModel.RatingColour == "Green") ? "body-fat-green.png" : fatModel.RatingColour == "Yellow" ? "body-fat-amber.png" : "body-fat.png";

                lstFatMass.Add(fatModel);
            }

            return lstFatMass.OrderBy(m => m.Date).Cast<T>().ToList();
        }

        /// <summary>
        /// Fills request.Percentage from Weight and MetricValue first, so the caller's request
        /// object is changed in place and the caller need not supply a percentage. request.Age must
        /// have a value, or .Value throws InvalidOperationException. Gender is always taken from
        /// GlobalMetricShared, never from the request.
        /// </summary>
        public BaseMeasurementWheelModel GetMetricWheel(WheelRequestModel request)
        {
            request.Percentage = MeasurementHelper.GetMetricPercentage(request.Weight, request.MetricValue);
            _wheelGenerator.Age = request.Age.Value;
            _wheelGenerator.Gender = GlobalMetricShared.Gender;
            _wheelGenerator.Mass = request.MetricValue;
            _wheelGenerator.Percentage = request.Percentage.Value;
            _wheelGenerator.UnitFormula = UnitFormula;
            return MetricWheel(_wheelGenerator, request);
        }

        public GoalViewModel GetGoalViewModel(Reading latestReading, List<Goal> goals)
        {
            // The latest reading must contain both BodyWeight and FatMass. FirstOrDefault followed by a
            // plain member access throws when either is missing.
            var latest = GetMetricWheel(new WheelRequestModel
            {
                Age = GlobalMetricShared.Age,
                Weight = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.BodyWeight).BodyMetricValue,
                MetricValue = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.FatMass).BodyMetricValue
            });

            var result = SetGoalBase(goals, latest);

            result.WheelLabel = "Fat";
            // Loops over a ToList copy because items are removed from CompletedGoals inside the
            // loop, and removing items from a standard collection while it is being enumerated
            // throws.
            foreach (var item in result.CompletedGoals.ToList())
            {
                // Completed goals with no SecondaryMetricValue are dropped from the result.
                if (!item.Goal.SecondaryMetricValue.HasValue) { result.CompletedGoals.Remove(item); continue; }
                // Each remaining goal gets a wheel built from its target fat mass, with
                // SecondaryMetricValue as the body weight, so its percentage and colour reflect
                // the target and not the latest reading. Only the wheel's Properties are kept.
                var progressInBase = GetMetricWheel(new WheelRequestModel
                {
                    Age = GlobalMetricShared.Age,
                    MetricValue = item.Goal.TargetValue,
                    Weight = item.Goal.SecondaryMetricValue
                });
                item.WheelProperties = progressInBase.Properties;
            }

            return result;
        }

        /// <summary>
        /// The latest reading must contain FatMass and BodyWeight, or the member access throws; a missing
        /// Height gives 0.
        /// </summary>
        public CompareViewModel GetCompareViewModel(Reading latestReading)
        {
            var height = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.Height)?.BodyMetricValue ?? 0;
            // Height is stored on the view model but plays no part in the wheel.
            return new CompareViewModel
            {
                Age = GlobalMetricShared.Age,
                Height = height,
                Latest = GetMetricWheel(new WheelRequestModel
                {
                    Age = GlobalMetricShared.Age,
                    MetricValue = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.FatMass).BodyMetricValue,
                    Weight = latestReading.Measurements.FirstOrDefault(m => m.BodyMetricTypeId == (byte)BodyMetricType.BodyWeight).BodyMetricValue
                })
            };
        }

        /// <summary>
        /// averages holds (metric type id, value) pairs, and the first pair of each type is used.
        /// Tuple is a reference type, so FirstOrDefault yields null when a type is absent, and the
        /// method then returns null instead of a wheel. The age passed in is used here instead of
        /// GlobalMetricShared.Age.
        /// </summary>
        public BaseMeasurementWheelModel GetCompareWheel(List<Tuple<byte, float>> averages, int age, float height)
        {
            var measurement = averages.FirstOrDefault(m => m.Item1 == (byte)BodyMetricType.FatMass);
            var weight = averages.FirstOrDefault(m => m.Item1 == (byte)BodyMetricType.BodyWeight);
            if (measurement == null || weight == null) return null;

            return GetMetricWheel(new WheelRequestModel
            {
                Weight = weight.Item2,
                MetricValue = measurement.Item2,
                Age = age
            });
        }
    }
}
