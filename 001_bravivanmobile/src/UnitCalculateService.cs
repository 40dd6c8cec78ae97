/*
 * Formats and converts mass and energy values for display, scaling masses by the current user's
 * unit Formula from LoginState.
 */
namespace bravivan.mobile;

public class UnitCalculateService : IUnitCalculateService
{
    private readonly LoginState _loginState;    
    
    public UnitCalculateService(LoginState loginState)
    {
        _loginState = loginState;
    }
    
    public string GetMassValueAsString(float? value, int decimalPoint = 2)
    {
        if (value == null) return "0";

        return ((float)Math.Round(((float)value * _loginState.UserUnit.Formula), decimalPoint)).ToString();
    }

    public float GetMassValue(float? value)
    {
        if (value == null) return 0;

        return (float)Math.Round(((float)value * _loginState.UserUnit.Formula), 2);
    }
    
    public float GetMassValueNoFormula(float? value)
    {
        if (value == null) return 0;

        // Rounds to a whole number with Math.Round's to-even default, so 70.5 gives 70 and 71.5
        // gives 72.
        return(float)Math.Round((float)value, 0);
    }

    public float ConvertJouleToCal(float kilojoules)
    {
        // Example: 100 kilojoules gives about 23.9.
        return kilojoules * 0.239005736f;
    }
}
