/*
 * Sorts a physique result into one of ten categories. Each category carries a colour word, a
 * display label and a localisation key as attributes, which EnumAttributes.Get<T> reads for a
 * given value.
 */
namespace bravivan.shared.constant.enums
{
    public enum PhysiqueScoreType
    {
        /// <summary>
        /// Colours here are lower-case words rather than hex codes, and several members share one
        /// word, so red covers both 1 and 2, and green covers 5, 6, 8 and 9.
        /// </summary>
        [PhysiqueScoreColour("red")]  //#db2518
        [PhysiqueScoreName("Hidden Obese")]
        [PhysiqueScoreNameLocalisation("result.physique.score.hidden.obese")]
        HiddenObese = 1,

        [PhysiqueScoreColour("red")]  //#db2518
        [PhysiqueScoreName("Obesity Warning")]
        [PhysiqueScoreNameLocalisation("result.physique.score.obesity.warning")]
        ObeseWarning = 2,

        [PhysiqueScoreColour("amber")]  //f7db00
        [PhysiqueScoreName("Solid Built")]
        [PhysiqueScoreNameLocalisation("result.physique.score.solid.built")]
        SolidBuilt = 3,

        [PhysiqueScoreColour("amber")]  //f7db00
        [PhysiqueScoreName("Standard Slim")]
        [PhysiqueScoreNameLocalisation("result.physique.score.standard.slim")]
        StandardSlim = 4,

        [PhysiqueScoreColour("green")]  //#15b54e
        [PhysiqueScoreName("Standard Optimal")]
        [PhysiqueScoreNameLocalisation("result.physique.score.standards.optimal")]
        StandardOptimal = 5,

        [PhysiqueScoreColour("green")]  //#15b54e
        [PhysiqueScoreName("Standard Muscular")]
        [PhysiqueScoreNameLocalisation("result.physique.score.standard.muscular")]
        StandardMuscular = 6,

        [PhysiqueScoreColour("amber")]  //f7db00
        [PhysiqueScoreName("Muscular Warning")]
        [PhysiqueScoreNameLocalisation("result.physique.score.muscular.warning")]
        MuscularWarning = 7,

        [PhysiqueScoreColour("green")]  //#15b54e
        [PhysiqueScoreName("Slim Muscular")]
        [PhysiqueScoreNameLocalisation("result.physique.score.slim.muscular")]
        SlimMuscular = 8,

        [PhysiqueScoreColour("green")]  //#15b54e
        [PhysiqueScoreName("Very Muscular")]
        [PhysiqueScoreNameLocalisation("result.physique.score.very.muscular")]
        VeryMuscular = 9,

        /// <summary>
        /// Unknown is 0, which is also default(PhysiqueScoreType), so an unset score resolves to
        /// this member and Get still finds its attributes; it is declared last but comes first in
        /// Enum.GetValues.
        /// </summary>
        [PhysiqueScoreColour("")]
        [PhysiqueScoreName("Unknown")]
        [PhysiqueScoreNameLocalisation("result.physique.score.unknown.physique.score")]
        Unknown = 0
    }
}
