/*
 * Tests the result-screen builders of the metric services, which take readings of (metric id,
 * value) measurements and return display rows, dial wheels, goal, compare and track views, and an
 * overall score. Every builder reads gender, age and the unit factor from the process-wide
 * GlobalMetricShared. The constructor sets them again for each test, because several tests change
 * Gender partway through. Stored masses are multiplied by 2.20462 for display in pounds, so 80
 * shows as 176.37.
 */
using bravivan.shared.constant.enums;
using Microsoft.Extensions.DependencyInjection;

namespace bravivan.shared.metric.Tests;

/// <summary>
/// The result screens' data (jobs 12-15) built by 006's services as the app resolves and calls them,
/// for a 30-year-old man who weighs in pounds. One class, as GlobalMetricShared is process-wide.
/// </summary>
public class MetricTests
{
    /// <summary>
    /// Colour codes the bands are expected to use, named by their colour; Fallback is the colour
    /// given to values outside every band.
    /// </summary>
    const string Blue = "#38A9EF", Green = "#15b54e", Yellow = "#f7db00", Red = "#db2518", Fallback = "#2ecc71";
    readonly ServiceProvider services;

    public MetricTests()
    {
        (GlobalMetricShared.Gender, GlobalMetricShared.Age) = ("M", 30);
        (GlobalMetricShared.UnitFormula, GlobalMetricShared.UnitSymbol, GlobalMetricShared.UnitName) = (2.20462f, "lb", "lb");
        var collection = new ServiceCollection();
        collection.ConfigureMetricServices();
        services = collection.BuildServiceProvider();
    }

    T Get<T>() where T : notnull => services.GetRequiredService<T>();

    /// <summary>
    /// Builds a 2024 reading from a flat list read two at a time as metric id then value, so At(3,
    /// 1, 80) is one measurement of id 1 with value 80 in March.
    /// </summary>
    static Reading At(int month, params float[] typeValuePairs) => new()
    {
        ReadingId = Guid.NewGuid(),
        CreatedDate = new DateTime(2024, month, 1),
        Measurements = typeValuePairs.Chunk(2).Select(p => new Measurement { BodyMetricTypeId = (byte)p[0], BodyMetricValue = p[1] }).ToList()
    };

    [Theory]
    [InlineData(typeof(IWeightMetricService), new float[] { 1, 82, 25, 180 }, new float[] { 1, 80, 25, 180 }, "176.37", "-4.41 lb", Green)]
    [InlineData(typeof(IFatFreeMassMetricService), new float[] { 1, 82, 4, 65.6f }, new float[] { 1, 80, 4, 64.8f }, "142.86", "-1.76 lb", Green)]
    [InlineData(typeof(IBMIMetricService), new float[] { 10, 25.3f }, new float[] { 10, 31 }, "31.0", "5.7 ", Red)]
    [InlineData(typeof(IBMRMetricService), new float[] { 13, 7500 }, new float[] { 13, 7531.2f }, "1800", "7 kcal", Green)]
    [InlineData(typeof(IVisceralFatMetricService), new float[] { 12, 12 }, new float[] { 12, 14 }, "14", "2 ", Red)]
    [InlineData(typeof(ILegMuscleScoreMetricService), new float[] { 30, 100 }, new float[] { 30, 85 }, "85", "-15 ", Yellow)]
    [InlineData(typeof(IMetabolicAgeMetricService), new float[] { 15, 28, 18, 30 }, new float[] { 15, 26, 18, 30 }, "26", "-2 Years", Fallback)]
    public void Index_rows_show_the_latest_value_in_the_users_unit_its_change_and_band_colour(Type service, float[] previous, float[] latest,
        string value, string change, string colour)
    {
        // Readings are passed newest first, and rows come back oldest first: row 0 is the earlier
        // reading and has no change to show.
        var rows = ((IBaseMetricService)services.GetRequiredService(service))
            .GetIndexData<BaseMeasurementWheelModel>([At(3, latest), At(1, previous)]);

        Assert.Equal(2, rows.Count);
        Assert.Equal("N/A", rows[0].ChangeInUnitWithSymbol);
        // Weight: 80 × 2.20462 = 176.37, change (80 − 82) × 2.20462 = −4.41. BMR: 7531.2 shows as
        // 1800, a ratio of 4.184, and the change of 31.2 becomes 7.46, shown as 7.
        Assert.Equal((value, change, colour), (rows[1].ValueInUnitAsStr, rows[1].ChangeInUnitWithSymbol, rows[1].Properties.ValueColour));
        // The symbol-free change plus a space starts the full change text, so a metric with an
        // empty symbol ends in a bare space, as in "5.7 ".
        Assert.StartsWith(rows[1].ChangeInUnitAsStr + " ", change);
    }

    [Fact]
    public void Segment_index_rows_split_fat_muscle_water_bone_and_phase_angle()
    {
        // Fat 15.2 of weight 80 is 19.0 %, and 15.2 × 2.20462 = 33.51. Its change is −0.8 ×
        // 2.20462 = −1.76. The value 8 under id 46 is 52.6 % of the fat, and it fell from 8.5,
        // giving the down arrow.
        var fat = Get<IFatMassMetricService>().GetIndexData<FatModel>([At(3, 1, 80, 3, 15.2f, 46, 8), At(1, 1, 82, 3, 16, 46, 8.5f)])[1];
        Assert.Equal(("19.0", "33.51lb", "-1.76lb", "52.6", "down-arw.png"), (fat.FatPercentageAsStr, fat.FatMassAsStr, fat.FatMassChangeAsStr, fat.TrunkFatMassPercentageAsStr, fat.TrunkFatMassChangeImage));
        Assert.Equal(("Green", "body-fat-green.png"), (fat.RatingColour, fat.Image));

        // A reading with no measurements list is skipped, also where it follows another one.
        var muscle = Get<IMuscleMassMetricService>().GetIndexData<MuscleModel>([At(3, 1, 80, 5, 24, 74, 6.6f), At(1, 1, 82, 5, 24.4f, 74, 6), new() { Measurements = null! }])[1];
        // Muscle 24 of 80 is 30.0 %, and its change of −0.4 kg is −0.88 lb. The value 6.6 under id
        // 74 is 27.5 % of 24, and it rose from 6, giving the up arrow.
        Assert.Equal(("30.0", "-0.88lb", "27.5", "up-arw.png"), (muscle.MusclePercentageAsStr, muscle.MuscleMassChangeAsStr, muscle.RightLegMuscleMassPercentageAsStr, muscle.RightLegMuscleMassChangeImage));
        Assert.Equal(("Yellow", "muscle-amber-body.png"), (muscle.RatingColour, muscle.Image));

        // The earlier reading has no weight but still gives the water change, (44 − 45) × 2.20462
        // = −2.20. 44 of 80 is 55.0 %, and 26.4 of 44 is 60.0 %.
        var water = Get<IWaterMassMetricService>().GetIndexData<WaterModel>([At(3, 1, 80, 8, 44, 40, 17.6f, 42, 26.4f), At(1, 8, 45, 40, 18)])[1];
        Assert.Equal(("55.0", "60.0%", "-2.20lb", "down-arw.png"), (water.WaterPercentageAsStr, water.IntraCellularWaterPercentageAsStr, water.WaterMassChangeAsStr, water.ExtraCellularWaterChangeImage));

        // Only one row comes back, yet its change of (3.6 − 3.7) × 2.20462 = −0.22 lb uses the
        // reading without a weight. 3.6 of 80 is 4.5 %.
        var bone = Assert.Single(Get<IBoneMassMetricService>().GetIndexData<BoneModel>([At(3, 1, 80, 7, 3.6f), At(1, 7, 3.7f)]));
        Assert.Equal(("4.5", "7.94lb", "-0.22lb"), (bone.BonePercentageAsStr, bone.BoneMassAsStr, bone.BoneMassChangeAsStr));

        // The missing right-leg/right-arm angle (83) takes the left-leg/left-arm one (77); a reading with no angle is dropped.
        var phase = Assert.Single(Get<IPhaseAngleMetricService>().GetIndexData<PhaseAngleModel>([At(3, 76, 6.2f, 77, 6, 78, 5.8f, 79, 5.6f, 80, 5.4f, 81, 5.2f), At(1, 1, 80)]));
        // The score is the mean of the six angles: (6.2 + 6 + 5.8 + 5.6 + 5.4 + 5.2) / 6 = 5.7.
        Assert.Equal(("6.0", "5.7"), (phase.PhaseAngleRightLegRightArmAsStr, phase.PhaseAngleScoreAsStr));
    }

    [Fact]
    public void Wheels_span_the_metric_and_colour_each_band_with_a_fallback_outside_every_band()
    {
        // 24 of 80 is 30 % fat, shown as the percentage, while the dial value is the mass in
        // pounds, 24 × 2.20462 = 52.91. The dial is split into 75 colour segments running blue,
        // green, yellow, red.
        var fat = Get<IFatMassMetricService>().GetMetricWheel(new WheelRequestModel { MetricValue = 24, Weight = 80, Age = 30 });
        Assert.Equal((0, 176f, Red, 75), (fat.Properties.Min, fat.Properties.Max, fat.Properties.ValueColour, fat.Properties.ColourList.Count));
        Assert.Equal([Blue, Green, Yellow, Red], fat.Properties.ColourList.Distinct());
        Assert.Equal(("30.0", 52.91f), (fat.PercentageAsStr, MathF.Round(fat.Properties.Value, 2)));

        var bmi = Get<IBMIMetricService>().GetMetricWheel(new WheelRequestModel { MetricValue = 17 });
        Assert.Equal((50f, Blue), (bmi.Properties.Max, bmi.Properties.ValueColour));
        // The labels split the 0–50 dial into six steps of 8.33, rounded: 8.33 → 8, 16.67 → 17,
        // 41.67 → 42.
        Assert.Equal(["0", "8", "17", "25", "33", "42"], bmi.Properties.NumberList);
        // The BMR dial runs to twice its value, fractions included.
        var bmr = Get<IBMRMetricService>().GetMetricWheel(new WheelRequestModel { MetricValue = 1000 }).Properties;
        Assert.Equal(bmr.Value * 2, bmr.Max);

        var age = Get<IMetabolicAgeMetricService>();
        // A metabolic age over five years below the real age is excellent, one over five above it is to improve.
        Assert.Equal("#1e88e5", age.GetMetricWheel(new WheelRequestModel { MetricValue = 20, Age = 30 }).Properties.ValueColour);
        Assert.Equal("#e67e22", age.GetMetricWheel(new WheelRequestModel { MetricValue = 40, Age = 30 }).Properties.ValueColour);
        // The phase-angle dial colour is a fixed value here, also used in the goal view below.
        Assert.Equal("#7e57c2", Get<IPhaseAngleMetricService>().GetMetricWheel(new WheelRequestModel { MetricValue = 6 }).Properties.ValueColour);
        // No weight gives no percentage, so the water dial is drawn empty.
        var empty = Get<IWaterMassMetricService>().GetMetricWheel(new WheelRequestModel { MetricValue = 44 }).Properties;
        Assert.Equal((150f, "#e0e0e0"), (empty.Max, empty.ColourList[0]));

        // With no gender set, no band applies, so every segment and the value take the fallback
        // colour.
        GlobalMetricShared.Gender = "";
        // Built directly rather than resolved, it still reads the changed global gender, and its
        // value is still 3.6 × 2.20462 = 7.94.
        var unrated = new BoneMassMetricService().GetMetricWheel(new WheelRequestModel { MetricValue = 3.6f, Weight = 80 }).Properties;
        Assert.Equal([Fallback], unrated.ColourList.Append(unrated.ValueColour).Distinct());
        Assert.Equal(7.94f, MathF.Round(unrated.Value, 2));
    }

    [Fact]
    public void Goal_views_hold_the_open_goal_and_completed_goals_with_their_wheels()
    {
        var done = new Goal { StartValue = 85, TargetValue = 80, CompletedDate = new DateTime(2024, 2, 1), SecondaryMetricValue = 180 };
        // The goal without a completed date is the open goal: 75 × 2.20462 = 165.35. The dated one
        // lands in CompletedGoals with a wheel at its own target, 80 kg = 176.37 lb.
        var weight = Get<IWeightMetricService>().GetGoalViewModel(At(3, 1, 80, 25, 180), [new Goal { StartValue = 82, TargetValue = 75 }, done]);
        Assert.Equal((true, true, "165.35lb", 165.35f), (weight.HasGoal, weight.HasCompleted, weight.GoalLabelValue, weight.Goal.TargetValueInUnit));
        var completed = Assert.Single(weight.CompletedGoals);
        Assert.Equal(("Goal Completed", "176.37lb", Green), (completed.ButtonLabel, completed.TargetValueInUnitWithSymbol, completed.WheelProperties.ValueColour));

        var bone = Get<IBoneMassMetricService>().GetGoalViewModel(At(3, 1, 80, 7, 3.6f), []);
        // The placeholder goal is stored in kg, so the pound user is offered the latest value once converted.
        Assert.Equal((false, "Bone", 7.94f), (bone.HasGoal, bone.WheelLabel, bone.Goal.TargetValueInUnit));

        var phase = Get<IPhaseAngleMetricService>().GetGoalViewModel(At(3, 77, 6, 80, 5.4f), [new Goal { TargetValue = 7 }]);
        // Here the one goal has no completed date, yet CompletedGoals still holds an entry with a
        // wheel in the phase-angle colour.
        Assert.Equal((true, "6", "#7e57c2"), (phase.HasGoal, phase.Latest.ValueInUnitAsStr, phase.CompletedGoals[0].WheelProperties.ValueColour));
        // With no visceral fat reading yet, the goal starts from 0.
        var visceral = Get<IVisceralFatMetricService>().GetGoalViewModel(At(3, 25, 180), []);
        Assert.Equal((false, 0f), (visceral.HasGoal, visceral.Goal.TargetValueInUnit));
    }

    [Fact]
    public void Compare_views_pair_the_latest_wheel_with_the_wheel_of_an_average()
    {
        var weight = Get<IWeightMetricService>();
        // Age comes from GlobalMetricShared and height from the reading's id-25 value, 180.
        var model = weight.GetCompareViewModel(At(3, 1, 80, 25, 180));
        Assert.Equal((30, 180f, "176.37"), (model.Age, model.Height, model.Latest.ValueInUnitAsStr));
        // An average of 85 for id 1 gives a dial value of 85 × 2.20462 = 187.39 in the yellow
        // band.
        var average = weight.GetCompareWheel([Tuple.Create((byte)1, 85f)], 40, 180).Properties;
        Assert.Equal((Yellow, 187.39f), (average.ValueColour, MathF.Round(average.Value, 2)));
        // Without an id-1 value there is nothing to draw, so the wheel is null.
        Assert.Null(weight.GetCompareWheel([Tuple.Create((byte)25, 180f)], 40, 180));
        // A latest reading without a height is compared at height 0.
        Assert.Equal((0f, "6"), (Get<IPhaseAngleMetricService>().GetCompareViewModel(At(3, 77, 6)).Height, Get<IVisceralFatMetricService>().GetCompareViewModel(At(3, 12, 6)).Latest.ValueInUnitAsStr));

        // The average's age picks the fat bands: 21.5 % is over-fat at 30 but healthy at 45.
        var fat = Get<IFatMassMetricService>();
        // 17.2 of 80 is 21.5 %; at the global age of 30 this reading is yellow, while the average
        // at age 45 below is green.
        Assert.Equal(Yellow, fat.GetCompareViewModel(At(3, 1, 80, 3, 17.2f, 25, 180)).Latest.Properties.ValueColour);
        Assert.Equal(Green, fat.GetCompareWheel([Tuple.Create((byte)3, 17.2f), Tuple.Create((byte)1, 80f)], 45, 180).Properties.ValueColour);
    }

    [Fact]
    public void Track_views_list_a_years_values_in_the_users_unit()
    {
        // The reading with no measurements adds no track, so two values remain, in input order:
        // 15.2 × 2.20462 = 33.51 and 16 × 2.20462 = 35.27. Min and max are taken from those
        // tracks.
        var fat = Get<IFatMassMetricService>().GetTrackViewModel([At(3, 3, 15.2f), At(2), At(1, 3, 16)], 2024, 2022, 2024);
        Assert.Equal([33.51f, 35.27f], fat.Tracks.Select(t => t.Value!.Value));
        Assert.Equal((33.51f, 35.27f, 2022, 2024), (fat.MinValue, fat.MaxValue, fat.MinYear, fat.CurrentYear));

        // BMR tracks use the same shown figure as the index rows, 1800 for 7531.2.
        Assert.Equal(1800f, Get<IBMRMetricService>().GetTrackViewModel([At(3, 13, 7531.2f)], 2024, 2024, 2024).MaxValue);
        // Each phase-angle track entry links back to its reading.
        var reading = At(3, 77, 6);
        Assert.Equal(reading.ReadingId, Get<IPhaseAngleMetricService>().GetTrackViewModel([reading], 2024, 2024, 2024).Tracks[0].Id);
    }

    [Fact]
    public void Physique_score_places_a_fat_and_muscle_pair_in_the_grid_for_sex_and_age()
    {
        var physique = Get<IPhysiqueScoreMetricService>();
        // Row 0 is the earlier reading: 28 of 80 is 35 % fat with an id-6 value of −3, rated
        // Hidden Obese. Row 1 is 19 % with 0.5, rated Standard Optimal.
        var rows = physique.GetIndexData<PhysiqueScoreModel>([At(3, 1, 80, 3, 15.2f, 6, 0.5f), At(1, 1, 80, 3, 28, 6, -3)]);
        Assert.Equal(("Hidden Obese", "35.0%", "red-pointer"), (rows[0].RatingName, rows[0].FatPercentageAsStr, rows[0].ColourCss));
        Assert.Equal(((int)PhysiqueScoreType.StandardOptimal, "green", "result.physique.score.standards.optimal"), (rows[1].Rating, rows[1].RatingColour, rows[1].RatingNameLocalisation));
        Assert.Equal([0, 8, 20, 100], rows[1].PhysiqueScore.PhysiqueScoreFatRange);
        Assert.Equal(PhysiqueScoreType.VeryMuscular, physique.GetPhysiqueScore(5, 3, 30).PhysiqueScore.PhysiqueScoreType);
        Assert.Equal(PhysiqueScoreType.ObeseWarning, physique.GetPhysiqueScore(30, 0, 70).PhysiqueScore.PhysiqueScoreType);
        // GetPhysiqueRatings gives nine ratings for the argument 100.
        Assert.Equal(9, physique.GetPhysiqueRatings(100).Count);

        var goal = physique.GetGoalViewModel(At(3, 1, 80, 3, 15.2f, 6, 0.5f), [], []);
        Assert.Equal((false, "Standard Optimal"), (goal.HasGoal, goal.Goal.RatingName));
        // A latest reading without a muscle score has no physique to show.
        Assert.Null(physique.GetGoalViewModel(At(3, 1, 80, 3, 15.2f), [], []).Latest);

        GlobalMetricShared.Gender = "F";
        // The same arguments under female gender fall in Standard Optimal.
        Assert.Equal(PhysiqueScoreType.StandardOptimal, physique.GetPhysiqueScore(30, 0, 30).PhysiqueScore.PhysiqueScoreType);
        GlobalMetricShared.Gender = "";
        // With no gender set, no rating applies and the name is "Unknown".
        Assert.Equal("Unknown", physique.GetPhysiqueScore(19, 0.5f, 30).RatingName);
    }

    [Fact]
    public void Overall_score_adds_ten_rated_items_and_compares_with_the_previous_reading()
    {
        // Pairs shared by both readings, spread after each reading's own pairs so only the
        // differing values change the score.
        float[] common = [82, 6, 5, 30.4f, 3, 15.2f, 6, 0.5f, 4, 64.8f, 12, 6, 18, 30];
        // The previous reading lacks one phase angle, the water split and the leg-muscle score.
        var latest = At(3, [1, 80, 8, 44, 80, 5.4f, 81, 5.2f, 78, 5.8f, 79, 5.6f, 77, 6, 76, 6.2f, 40, 17.6f, 42, 26.4f, 15, 26, 30, 105, 14, 4, .. common]);
        var previous = At(1, [1, 84, 8, 44, 80, 6, 81, 6, 78, 6, 79, 6, 77, 6, 83, 6, 15, 28, 14, 20, .. common]);

        // Readings go in newest first, and scores come back oldest first, so index 1 is the latest
        // and index 0 the previous.
        var scores = Get<IBravivanScoreMetricService>().GetBravivanScore([latest, previous]);

        var score = scores[1];
        Assert.Equal(["phase-angle", "muscle-mass", "water-mass", "fat-free-mass", "visceral-fat-rating", "metabolic-age",
            "leg-muscle-score", "physique-score", "intracellular-fluid", "BMR-score"], score.Scores.Select(s => s.MetricName));
        // A missing item score would show as −1, and none does. The ten scores add up to 741.
        Assert.Equal([48, 38, 85, 88, 90, 70, 84, 55, 100, 83], score.Scores.Select(s => s.Score ?? -1));
        Assert.Equal((741f, "741", Green), (score.TotalScore, score.TotalScoreAsStr, score.WheelProperty.ValueColour));
        // The previous total is 741 − 318 = 423, and a rise is styled green.
        Assert.Equal(("+318", "green"), (score.ChangeAsStr, score.ChangeStyle));
        // 44 × 2.20462 = 97.00 lb. Both readings hold 44, so the change is 0.00, styled blue.
        Assert.Equal(("Water Mass", "97.00lb"), (score.Scores[2].MetricLabel, score.Scores[2].LastValueAsStr));
        Assert.Equal(["0.00", "blue"], new[] { score.Scores[2].Changes[0, 0], score.Scores[2].Changes[0, 1] });
        // Each row keeps its own change: metabolic age falls by two, leg muscle has none to show.
        Assert.Equal(["-2", "green", "", ""], new[] { score.Scores[5].Changes[0, 0], score.Scores[5].Changes[0, 1], score.Scores[6].Changes[0, 0], score.Scores[6].Changes[0, 1] });
        // The previous average is taken over its own six angles.
        Assert.Equal(6f, score.Scores[0].MetricItems[0].PreviousValue);
        // The physique row rates the reading as the physique screen does.
        var physique = Get<IPhysiqueScoreMetricService>().GetIndexData<PhysiqueScoreModel>([latest])[0];
        // The physique item's value is the rating from the physique service, and its score is
        // eleven times that rating.
        Assert.Equal((physique.Rating, 11 * physique.Rating), (score.Scores[7].MetricItems[0].LastValue, score.Scores[7].Score));
        // A low BMR score is the better one, in its band and in its item score.
        var bmr = new BasalMetabolicRateScoreWheelGenerator();
        // For the earlier reading, the BMR item scores 17.
        Assert.Equal((MeasurementColour.Green, MeasurementColour.Red, 17), (bmr.GetRatingColour(4), bmr.GetRatingColour(20), scores[0].Scores[9].Score));
        // The previous reading has no water split, so its row shows no values left from the latest.
        Assert.Equal("/lb", scores[0].Scores[8].LastValueAsStr);
    }
}
