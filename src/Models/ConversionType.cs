/*
 * Selects which way a date conversion runs: into Bangla or into English.
 */
namespace BanglaCalendar.Models
{
    public enum ConversionType
    {
        ToBangla = 1,
        ToEnglish = 2
    }
}
