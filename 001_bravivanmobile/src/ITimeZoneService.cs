/*
 * Contract that converts a DateTime into its time-zone-adjusted date.
 */
namespace bravivan.mobile
{
    public interface ITimeZoneService
    {
        DateTime ConvertDateToTimeZoneDate(DateTime incomingDate);
    }
}
