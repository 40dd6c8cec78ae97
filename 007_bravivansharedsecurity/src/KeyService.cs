/*
 * Produces keys from the current UTC date: either the day of year encrypted under the weekday
 * name, or day, month and year digits concatenated.
 */
using System;

namespace bravivan.shared.security;

public static class KeyService
{
    public static string GenerateKey()
    {
        var aes = new AES();
        return aes.Encrypt(DateTime.UtcNow.DayOfYear.ToString(), DateTime.UtcNow.DayOfWeek.ToString());            
    }

    public static string GeneratePlainKey() => DateTime.UtcNow.Day.ToString() + DateTime.UtcNow.Month.ToString() + DateTime.UtcNow.Year.ToString();
}
