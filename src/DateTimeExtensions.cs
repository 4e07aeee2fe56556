/*
 * Finds midnight of the week's first day on or before a date.
 */
using System;

public static class DateTimeExtensions
{
    public static DateTime StartOfWeek(this DateTime dt, DayOfWeek startOfWeek)
    {
        // Adding 7 keeps this non-negative, e.g. Sunday with Monday start gives 6.
        int d = (7 + (dt.DayOfWeek - startOfWeek)) % 7;
        return dt.AddDays(-1 * d).Date;
    }
}
