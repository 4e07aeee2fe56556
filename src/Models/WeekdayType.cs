/*
 * Chooses the full, short or micro form for weekday names.
 */
namespace BanglaCalendar.Models
{
    public enum WeekdayType
    {
        FullName = 0,
        ShortName = 1,
        MicroName = 2
    }
}
