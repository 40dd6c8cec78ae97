/*
 * Converts UTC times into the logged-in user's time zone, caching the resolved zone in the shared
 * LoginState.
 */
using Sentry;

namespace bravivan.mobile;

public class TimeZoneService : ITimeZoneService
{
    private readonly LoginState _loginState;
    
    public TimeZoneService(LoginState loginState)
    {
        _loginState = loginState;
    }
    
    public DateTime ConvertDateToTimeZoneDate(DateTime incomingDate)
    {
        try
        {
            if (_loginState.TimeZoneInfo == null)
            {
                _loginState.TimeZoneInfo =
                    TimeZoneInfo.GetSystemTimeZones().FirstOrDefault(x => x.Id == _loginState.User.TimeZoneId);
            }
            
            // A zone id that matches no system zone falls back to Europe/London.
            if (_loginState.TimeZoneInfo == null)
            {
                _loginState.TimeZoneInfo =
                    TimeZoneInfo.GetSystemTimeZones().FirstOrDefault(x => x.Id == "Europe/London");
            }
            return TimeZoneInfo.ConvertTimeFromUtc(incomingDate, _loginState.TimeZoneInfo);
        }
        catch (Exception ex)
        {
            // Any failure, such as neither zone resolving or an input of Local kind, is reported
            // and the date comes back unconverted.
            SentrySdk.CaptureException(ex);
            return incomingDate;
        }
    }
}
