using bravivan.shared.constant.enums;

namespace bravivan.shared.metric
{
    /// <summary>
    /// Blood pressure band. A reading fits when its systolic and diastolic values fall in the
    /// From/To ranges. Order ranks the bands.
    /// </summary>
    public class BloodPressureHealthyInterval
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
    public class BodyHealthyInterval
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
        public BodyHealthyInterval Fat { get; set; }
        public BodyHealthyInterval Muscle { get; set; }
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
        /// Static, so the lists are shared by the whole process. Whatever changes them changes them
        /// for every user; the static constructor below fills each one. Bands are inclusive at both
        /// ends and the first match wins.
        /// </summary>
        public static List<BodyHealthyInterval> MuscleRating { get; set; }
        public static List<BodyHealthyInterval> FatRating { get; set; }
        public static List<BodyHealthyInterval> BoneRating { get; set; }
        public static List<BodyHealthyInterval> WaterRating { get; set; }
        public static List<BodyHealthyInterval> WeightRating { get; set; }
        public static List<BodyHealthyInterval> FatFreeMassRating { get; set; }
        public static List<BodyPhysiqueRating> BodyPhysiqueRating { get; set; }
        public static List<BodyHealthyInterval> VisceralFatRating { get; set; }
        public static List<BodyHealthyInterval> BMRScoreRating { get; set; }
        public static List<BodyHealthyInterval> BodiraxScore { get; set; }
        public static List<BodyHealthyInterval> LegMuscleScore { get; set; }

        public static List<BloodPressureHealthyInterval> BloodPressure
        {
            get;
            set;
        }

        static RatingConfig()
        {
            // Skeletal muscle as a share of weight (Omron's published adult ranges): low, normal, high.
            MuscleRating =
            [
                .. MuscleBands(Male, minAge, 39, 33.3f, 39.3f), .. MuscleBands(Male, 40, 59, 33.1f, 39.1f), .. MuscleBands(Male, 60, maxAge, 32.9f, 38.9f),
                .. MuscleBands(Female, minAge, 39, 24.3f, 30.3f), .. MuscleBands(Female, 40, 59, 24.1f, 30.1f), .. MuscleBands(Female, 60, maxAge, 23.9f, 29.9f),
            ];
            // Body fat percentage by age and sex (Gallagher et al. 2000): under, healthy, over, obese.
            FatRating =
            [
                .. FatBands(Male, minAge, 39, 8, 20, 25), .. FatBands(Male, 40, 59, 11, 22, 28), .. FatBands(Male, 60, maxAge, 13, 25, 30),
                .. FatBands(Female, minAge, 39, 21, 33, 39), .. FatBands(Female, 40, 59, 23, 34, 40), .. FatBands(Female, 60, maxAge, 24, 36, 42),
            ];
            // Average bone mass for the body weight (Tanita's published table): below it, at or above it.
            BoneRating =
            [
                .. BoneBands(Female, 0, 50, 1.95f), .. BoneBands(Female, 50, 75, 2.40f), .. BoneBands(Female, 75, 500, 2.95f),
                .. BoneBands(Male, 0, 65, 2.66f), .. BoneBands(Male, 65, 95, 3.29f), .. BoneBands(Male, 95, 500, 3.69f),
            ];
            // Total body water as a share of weight (Tanita: women 45-60 %, men 50-65 %); above it scores in reverse.
            WaterRating =
            [
                Band(0, 45, MeasurementColour.Yellow, Female), Band(45, 60, MeasurementColour.Green, Female), Band(60, 100, MeasurementColour.Blue, Female, isReverse: true),
                Band(0, 50, MeasurementColour.Yellow, Male), Band(50, 65, MeasurementColour.Green, Male), Band(65, 100, MeasurementColour.Blue, Male, isReverse: true),
            ];
            // BMI classes (WHO), upper classes first so that each boundary opens the class above it.
            WeightRating =
            [
                Band(40, 1000, MeasurementColour.DarkRed), Band(30, 40, MeasurementColour.Red), Band(25, 30, MeasurementColour.Yellow),
                Band(18.5f, 25, MeasurementColour.Green), Band(0, 18.5f, MeasurementColour.Blue),
            ];
            // Fat-free share is 100 less the fat share, so its bands mirror the fat bands (in mirrored order);
            // the very lean band does not set the top of the score.
            FatFreeMassRating = [.. FatRating.Select(m => Band(100 - m.MetricValueTo, 100 - m.MetricValueFrom, m.Colour, m.Gender, m.AgeFrom, m.AgeTo, ignoreForScore: m.Colour == MeasurementColour.Blue))];
            // Tanita's nine-cell grid, types 1-9: high, standard (the healthy fat band) or low fat against
            // a muscle score of -4 to +4 that is low, standard or high.
            BodyPhysiqueRating =
            [
                .. from healthy in FatRating.Where(m => m.Colour == MeasurementColour.Green)
                   from fat in new[] { (From: 0f, To: healthy.MetricValueFrom, Row: 2), (From: healthy.MetricValueFrom, To: healthy.MetricValueTo, Row: 1), (From: healthy.MetricValueTo, To: 100f, Row: 0) }
                   from muscle in new[] { (From: -4f, To: -1.01f, Column: 0), (From: -1f, To: 1f, Column: 1), (From: 1.01f, To: 4f, Column: 2) }
                   select new BodyPhysiqueRating
                   {
                       Fat = Band(fat.From, fat.To, healthy.Colour, healthy.Gender, healthy.AgeFrom, healthy.AgeTo),
                       Muscle = Band(muscle.From, muscle.To, healthy.Colour, healthy.Gender, healthy.AgeFrom, healthy.AgeTo),
                       Value = (PhysiqueScoreType)(1 + fat.Row * 3 + muscle.Column)
                   }
            ];
            // Tanita's visceral fat rating: 1-12 healthy, 13-59 excess.
            VisceralFatRating = [Band(0, 12, MeasurementColour.Green), Band(12, 59, MeasurementColour.Red)];
            // BMR score on its 0-24 dial: a lower score is the better one, as the overall score rates it.
            BMRScoreRating = [Band(0, 8, MeasurementColour.Green), Band(8, 16, MeasurementColour.Yellow), Band(16, 24, MeasurementColour.Red)];
            // Overall score out of 1000 (ten items of up to about 100 each).
            BodiraxScore = [Band(0, 400, MeasurementColour.Red), Band(400, 600, MeasurementColour.Yellow), Band(600, 800, MeasurementColour.Green), Band(800, 1000, MeasurementColour.Blue)];
            // Leg muscle score: low, below standard, standard; at or above the top band it scores full.
            LegMuscleScore =
            [
                .. LegBands(Male, minAge, 39, 100), .. LegBands(Male, 40, 59, 90), .. LegBands(Male, 60, maxAge, 80),
                .. LegBands(Female, minAge, 39, 100), .. LegBands(Female, 40, 59, 90), .. LegBands(Female, 60, maxAge, 80),
            ];
            // Blood pressure categories (ESH): optimal, normal, high normal, hypertension; worst first,
            // as either value alone sets the category.
            BloodPressure =
            [
                new() { SystolicValueFrom = 140, SystolicValueTo = 300, DiastolicValueFrom = 0, DiastolicValueTo = 200, Colour = MeasurementColour.Red, Order = 4 },
                new() { SystolicValueFrom = 0, SystolicValueTo = 300, DiastolicValueFrom = 90, DiastolicValueTo = 200, Colour = MeasurementColour.Red, Order = 4 },
                new() { SystolicValueFrom = 130, SystolicValueTo = 140, DiastolicValueFrom = 0, DiastolicValueTo = 90, Colour = MeasurementColour.Yellow, Order = 3 },
                new() { SystolicValueFrom = 0, SystolicValueTo = 140, DiastolicValueFrom = 85, DiastolicValueTo = 90, Colour = MeasurementColour.Yellow, Order = 3 },
                new() { SystolicValueFrom = 120, SystolicValueTo = 130, DiastolicValueFrom = 0, DiastolicValueTo = 85, Colour = MeasurementColour.Amber, Order = 2 },
                new() { SystolicValueFrom = 0, SystolicValueTo = 130, DiastolicValueFrom = 80, DiastolicValueTo = 85, Colour = MeasurementColour.Amber, Order = 2 },
                new() { SystolicValueFrom = 0, SystolicValueTo = 120, DiastolicValueFrom = 0, DiastolicValueTo = 80, Colour = MeasurementColour.Green, Order = 1 },
            ];
        }

        private static BodyHealthyInterval Band(float from, float to, MeasurementColour colour, string gender = null, int ageFrom = minAge,
            int ageTo = maxAge, float weightFrom = 0, float weightTo = 500, bool isReverse = false, bool ignoreForScore = false) => new()
        {
            MetricValueFrom = from, MetricValueTo = to, Value = to, Colour = colour, Gender = gender, AgeFrom = ageFrom, AgeTo = ageTo,
            WeightFrom = weightFrom, WeightTo = weightTo, IsReverse = isReverse, IgnoreForScore = ignoreForScore
        };

        private static BodyHealthyInterval[] MuscleBands(string gender, int ageFrom, int ageTo, float normal, float high) =>
        [
            Band(0, normal, MeasurementColour.Yellow, gender, ageFrom, ageTo), Band(normal, high, MeasurementColour.Green, gender, ageFrom, ageTo),
            Band(high, 100, MeasurementColour.Blue, gender, ageFrom, ageTo)
        ];

        private static BodyHealthyInterval[] FatBands(string gender, int ageFrom, int ageTo, float healthy, float over, float obese) =>
        [
            Band(0, healthy, MeasurementColour.Blue, gender, ageFrom, ageTo), Band(healthy, over, MeasurementColour.Green, gender, ageFrom, ageTo),
            Band(over, obese, MeasurementColour.Yellow, gender, ageFrom, ageTo), Band(obese, 100, MeasurementColour.Red, gender, ageFrom, ageTo)
        ];

        private static BodyHealthyInterval[] BoneBands(string gender, float weightFrom, float weightTo, float average) =>
            [Band(0, average, MeasurementColour.Yellow, gender, weightFrom: weightFrom, weightTo: weightTo), Band(average, 100, MeasurementColour.Green, gender, weightFrom: weightFrom, weightTo: weightTo)];

        private static BodyHealthyInterval[] LegBands(string gender, int ageFrom, int ageTo, float standard) =>
        [
            Band(0, standard - 20, MeasurementColour.Red, gender, ageFrom, ageTo), Band(standard - 20, standard, MeasurementColour.Yellow, gender, ageFrom, ageTo),
            Band(standard, standard + 25, MeasurementColour.Green, gender, ageFrom, ageTo)
        ];
    }
}
