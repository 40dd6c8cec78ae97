using bravivan.shared.constant.models;
using bravivan.shared.constant.enums;

namespace bravivan.shared.metric
{
    /// <summary>
    /// Blood pressure band. A reading fits when its systolic and diastolic values fall in the
    /// From/To ranges. Order ranks the bands.
    /// </summary>
    public class BloodPressureHealtyInterval
    {
     
        public float DiastolicValueFrom { get; set; }
        public float DiastolicValueTo { get; set; }
        public MeasurementColour Colour { get; set; }
        public float SystolicValueFrom { get; set; }
        public float SystolicValueTo { get; set; }
        public int Order { get; set; }
    }
    /// <summary>
    /// Rating band that matches on age, metric value, weight and gender together.
    /// </summary>
    public class BodyHealtyInterval
    {
        public int AgeFrom { get; set; }
        public int AgeTo { get; set; }
        public float MetricValueFrom { get; set; }
        public float MetricValueTo { get; set; }
        public float WeightFrom { get; set; }
        public float WeightTo { get; set; }
        public float Value { get; set; }
        public MeasurementColour Colour { get; set; }
        /// <summary>
        /// IsReverse flags a band whose scale runs the other way. IgnoreForScore leaves the band
        /// out of the score.
        /// </summary>
        public bool IsReverse { get; set; }
        public bool IgnoreForScore { get; set; }
        public string Gender { get; set; }
    }
    /// <summary>
    /// Physique grid cell: the fat band paired with the muscle band gives Value.
    /// </summary>
    public class BodyPhysiqueRating
    {
        public BodyHealtyInterval Fat { get; set; }
        public BodyHealtyInterval Muscle { get; set; }
        public PhysiqueScoreType Value { get; set; }
    }

    public class PhysiqueScore
    {
        public PhysiqueScoreType PhysiqueScoreType { get; set; }
        public List<int> PhysiqueScoreFatRange { get; set; } = new List<int>();
    }

    /// <summary>
    /// Display settings for a dial wheel: its range, labels and colour segments.
    /// </summary>
    public class WheelProperties
    {
        public int Min { get; set; }
        public float Max { get; set; }
        public string ValueColour { get; set; }
        public float Value { get; set; }
        public List<string> ColourList { get; set; } = new List<string>();
        public List<string> NumberList { get; set; } = new List<string>();

        /// <summary>
        /// Sets up a neutral wheel running 0 to 150. The six labels step by 25 and stop at 125, so
        /// the top end has no label. There are ten colour segments, not matched one-to-one to the
        /// labels. Returns this so the call can be chained.
        /// </summary>
        public WheelProperties SetEmpty()
        {
            Min = 0;
            Max = 150;
            NumberList = new List<string> { "0", "25", "50", "75", "100", "125" };

            ColourList = new List<string> {
                   EnumAttributes.Get<MeasurementColourCodeAttribute>(MeasurementColour.Light).ColourCode,
                   EnumAttributes.Get<MeasurementColourCodeAttribute>(MeasurementColour.HealthyWeak).ColourCode,
                   EnumAttributes.Get<MeasurementColourCodeAttribute>(MeasurementColour.Healthy).ColourCode,
                   EnumAttributes.Get<MeasurementColourCodeAttribute>(MeasurementColour.Healthy).ColourCode,
                   EnumAttributes.Get<MeasurementColourCodeAttribute>(MeasurementColour.Dark).ColourCode,
                   EnumAttributes.Get<MeasurementColourCodeAttribute>(MeasurementColour.Healthy).ColourCode,
                   EnumAttributes.Get<MeasurementColourCodeAttribute>(MeasurementColour.Healthy).ColourCode,
                   EnumAttributes.Get<MeasurementColourCodeAttribute>(MeasurementColour.HealthyWeak).ColourCode,
                   EnumAttributes.Get<MeasurementColourCodeAttribute>(MeasurementColour.Light).ColourCode,
                   EnumAttributes.Get<MeasurementColourCodeAttribute>(MeasurementColour.Light).ColourCode,
            };

            return this;
        }
    }

    public class RatingConfig
    {
        private const string Male = "M";
        private const string Female = "F";
        private const int minAge = 16;
        private const int maxAge = 100;
        /// <summary>
        /// Static, so the lists are shared by the whole process. Whatever loads them changes them
        /// for every user, and each is null until assigned.
        /// </summary>
        public static List<BodyHealtyInterval> MuscleRating { get; set; }
        public static List<BodyHealtyInterval> FatRating { get; set; }
        public static List<BodyHealtyInterval> BoneRating { get; set; }
        public static List<BodyHealtyInterval> WaterRating { get; set; }
        public static List<BodyHealtyInterval> WeightRating { get; set; }
        public static List<BodyHealtyInterval> FatFreeMassRating { get; set; }
        public static List<BodyPhysiqueRating> BodyPhysiqueRating { get; set; }
        public static List<BodyHealtyInterval> VisceralFatRating { get; set; }
        public static List<BodyHealtyInterval> BMRScoreRating { get; set; }
        public static List<BodyHealtyInterval> BodiraxScore { get; set; }
        public static List<BodyHealtyInterval> LegMuscleScore { get; set; }

        public static List<BloodPressureHealtyInterval> BloodPressure
        {
            get;
            set;
        }
    }
}
