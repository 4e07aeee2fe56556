/*
 * Chooses whether month names are shown in full or short form.
 */
namespace BanglaCalendar.Models
{
    public enum MonthNameType
    {
        FullName = 0,
        ShortName = 1
    }
}
