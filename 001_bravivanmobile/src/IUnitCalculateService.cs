/*
 * Contract for converting and formatting nullable mass values, plus converting kilojoules to
 * calories.
 */
namespace bravivan.mobile
{
    public interface IUnitCalculateService
    {
        string GetMassValueAsString(float? value, int decimalPoint = 2);
        float GetMassValue(float? value);
        float GetMassValueNoFormula(float? value);

        float ConvertJouleToCal(float kilojoules);
    }
}
