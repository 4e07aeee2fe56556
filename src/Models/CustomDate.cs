namespace BanglaCalendar.Models
{
    /// <summary>
    /// A day, month and year in any of the calendars; the month counts from 1.
    /// </summary>
    public class CustomDate
    {
        public CustomDate()
        {
        }

        public CustomDate(int day, int month, int year)
        {
            Day = day;
            Month = month;
            Year = year;
        }

        public int Day { get; set; }

        public int Month { get; set; }

        public int Year { get; set; }
    }
}
