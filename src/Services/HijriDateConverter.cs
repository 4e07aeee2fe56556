/*
 * Converts between Hijri and Gregorian dates and records the weekday of each result. Inside a
 * fixed window, Hijri years 1356 to 1500, the day, month and year are written as a dd-MM-yyyy
 * string, parsed with the source calendar's culture and formatted with the target's. This works
 * because the ar-SA culture's calendar is set to UmAlQuraCalendar. Outside the window, integer
 * formulas convert through a Julian day number. Every conversion stores both dates in HijriDate
 * and GregDate, which NextDay and FindWeekday then read.
 */
using System;
using System.Globalization;

using BanglaCalendar.Models;

namespace BanglaCalendar.Services
{
    public class HijriDateConverter
    {
        #region Variables

        /// <summary>
        /// Both are set by every conversion; NextDay reads GregDate, so a conversion must run
        /// first.
        /// </summary>
        public CustomDate HijriDate { get; set; }
        public CustomDate GregDate { get; set; }
        public int WeekdayId { get; set; }
        public DayOfWeek DayOfWeek { get; set; }

        const int startGreg = 1900;
        const int endGreg = 2100;
        const string dateFormat = "dd-MM-yyyy";

        CultureInfo arCul;
        CultureInfo enCul;
        UmAlQuraCalendar h;
        GregorianCalendar g;

        #endregion

        #region Constructor

        /// <summary>
        /// Replacing the culture's calendar is what makes parsing and formatting with arCul read
        /// and write Hijri fields.
        /// </summary>
        public HijriDateConverter()
        {
            arCul = new CultureInfo("ar-SA"); 
            enCul = new CultureInfo("en-US");
            h = new UmAlQuraCalendar();
            g = new GregorianCalendar(GregorianCalendarTypes.USEnglish);
            arCul.DateTimeFormat.Calendar = h;
        }
        #endregion

        #region Conversion

        public CustomDate HijriToGreg(int day, int month, int year)
        {
            HijriDate = new CustomDate(day, month, year);
            var d = ConvertToString(day, month, year);
            if (year > 1355 & year < 1501) // Between 1936 & 2076
            {
                var hijriDate = DateTime.ParseExact(d, dateFormat, arCul.DateTimeFormat);
                var engDate = hijriDate.ToString(dateFormat, enCul.DateTimeFormat);
                GregDate = ConvertToDate(engDate);
            }
            else
            {
                GregDate = H2GZurich(day, month, year);
            }
            FindWeekday();
            return GregDate;
        }

        public CustomDate GregToHijri(int day, int month, int year)
        {
            GregDate = new CustomDate(day, month, year);
            var engDate = ConvertToString(day, month, year);
            // Accepts 14/3/1937 through 16/11/2077: all of 1938 to 2076, plus the days of 1937 and
            // 2077 that lie inside those two limits.
            if ((year > 1937 & year < 2077) | (year == 1937 & month > 3) | (year == 1937 & month == 3 & day >= 14) | (year == 2077 & month < 11) | (year == 2077 & month == 11 & day <= 16))
            {
                var eDate = DateTime.ParseExact(engDate, dateFormat, enCul.DateTimeFormat);
                var hijriDate = eDate.ToString(dateFormat, arCul.DateTimeFormat);
                HijriDate = ConvertToDate(hijriDate);
            }
            else
            {
                HijriDate = G2HZurich(day, month, year);
            }
            FindWeekday();
            return HijriDate;
        }

        /// <summary>
        /// Reconverts from the next Gregorian day, so both dates and the weekday advance together,
        /// whichever direction the last conversion ran.
        /// </summary>
        public void NextDay()
        {
            DateTime ngDate = new DateTime(GregDate.Year, GregDate.Month, GregDate.Day, g);
            ngDate = ngDate.AddDays(1);
            GregToHijri(ngDate.Day, ngDate.Month, ngDate.Year);
        }
        #endregion

        #region Common fns

        /// <summary>
        /// Zero-pads the fields to the shape ParseExact expects; for example, 5, 3, 1440 gives
        /// 05-03-1440.
        /// </summary>
        private string ConvertToString(int day, int month, int year)
        {
            return string.Format("{0}-{1}-{2}", day.ToString("D2"), month.ToString("D2"), year.ToString("D4"));
        }

        private CustomDate ConvertToDate(string dateString)
        {
            var dateParts = dateString.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
            var day = Convert.ToInt32(dateParts[0]);
            var month = Convert.ToInt32(dateParts[1]);
            var year = Convert.ToInt32(dateParts[2]);
            return new CustomDate(day, month, year);
        }

        #region Jean Meeus Conversion methods

        //Hijri to Greg : http://www.ummah.net/astronomy/saommath.html

        private CustomDate H2GZurich(int d, int m, int y)
        {
            // Builds a Julian day number from 354-day years, 11 extra days every 30 years and
            // months alternating 30 and 29 days, then splits it into a Gregorian day, month and
            // year.
            long jd, l, n, j, i, day, month, year;
            jd = IntPart((11 * y + 3) / 30.0) + 354 * y + 30 * m - IntPart((m - 1) / 2.0)
                 + d + 1948440 - 385;
            // Day numbers above 2299160 are split with the 146097-day four-century cycle, and
            // lower ones with a plain 1461-day four-year cycle.
            if (jd > 2299160)
            {
                l = jd + 68569;
                n = IntPart(4 * l / 146097);
                l = l - IntPart((146097 * n + 3) / 4);
                i = IntPart(4000 * (l + 1) / 1461001);
                l = l - IntPart(1461 * i / 4) + 31;
                j = IntPart(80 * l / 2447);
                day = l - IntPart(2447 * j / 80);
                l = IntPart(j / 11);
                month = j + 2 - 12 * l;
                year = 100 * (n - 49) + i + l;
            }
            else
            {
                j = jd + 1402;
                long k = IntPart((j - 1) / 1461);
                l = j - 1461 * k;
                n = IntPart((l - 1) / 365) - IntPart(l / 1461);
                i = l - 365 * n + 30;
                j = IntPart(80 * i / 2447);
                day = i - IntPart(2447 * j / 80);
                i = IntPart(j / 11);
                month = j + 2 - 12 * i;
                year = 4 * k + n + i - 4716;
            }
            return new CustomDate((int)day, (int)month, (int)year);
        }

        //Greg to Hijri : http://www.ummah.net/astronomy/saommath.html

        private CustomDate G2HZurich(int d, int m, int y)
        {
            long jd, j, l, n, day, month, year;
            // Dates from 15/10/1582 onward use the formula with century corrections, and earlier
            // dates the one without; both give a Julian day number.
            if (y > 1582 || (y == 1582 && m > 10) || (y == 1582 && m == 10 && d >= 15))
            {
                jd = IntPart((1461 * (y + 4800 + IntPart((m - 14) / 12))) / 4) + IntPart(367 *
                                                                                         (m - 2 - 12 * (IntPart((m - 14) / 12))) / 12)
                     - IntPart((3 * (IntPart((y + 4900 + IntPart((m - 14) / 12)) / 100))) / 4) + d - 32075;
            }
            else
            {
                jd = 367 * y - IntPart((7 * (y + 5001 + IntPart((m - 9) / 7))) / 4) + IntPart(275 * m / 9)
                + d + 1729777;
            }
            // n counts whole 30-year Hijri cycles of 10631 days (30 × 354 + 11), and l keeps the
            // day within the cycle.
            l = jd - 1948440 + 10632;
            n = IntPart((l - 1) / 10631);
            l = l - 10631 * n + 354;
            j = (IntPart((10985 - l) / 5316)) * (IntPart((50 * l) / 17719)) + (IntPart(l / 5670)) *
                (IntPart((43 * l) / 15238));
            l = l - (IntPart((30 - j) / 15)) * (IntPart((17719 * j) / 50)) - (IntPart(j / 16)) * (IntPart((15238 * j) / 43)) + 29;
            // Months average 709/24 days, about 29.54, so the month comes from dividing the day
            // offset by that length.
            month = IntPart((24 * l) / 709);
            day = l - IntPart(709 * month / 24);
            year = 30 * n + j - 30;
            return new CustomDate((int)day, (int)month, (int)year);
        }
        #endregion

        /// <summary>
        /// Truncates toward zero after a 0.0000001 nudge, so 1.99999995 gives 2 and -0.5 gives 0.
        /// Arguments made only of integers were already divided with integer arithmetic before they
        /// arrive here.
        /// </summary>
        long IntPart(double floatNum)
        {
            if (floatNum < -0.0000001)
                return (long)Math.Ceiling(floatNum - 0.0000001);

            return (long)Math.Floor(floatNum + 0.0000001);
        }

        #endregion

        /// <summary>
        /// Gives GregDate's weekday as 1 for Saturday through 7 for Friday; if GregDate is
        /// impossible, the previous DayOfWeek is kept.
        /// </summary>
        private void FindWeekday()
        {
            int day = 0;
            try
            {
                DateTime eDate = new DateTime(GregDate.Year, GregDate.Month, GregDate.Day);
                DayOfWeek = eDate.DayOfWeek;
            }
            catch (Exception)
            {

            }
            switch (DayOfWeek)
            {
                case DayOfWeek.Saturday:
                    day = 1;
                    break;
                case DayOfWeek.Sunday:
                    day = 2;
                    break;
                case DayOfWeek.Monday:
                    day = 3;
                    break;
                case DayOfWeek.Tuesday:
                    day = 4;
                    break;
                case DayOfWeek.Wednesday:
                    day = 5;
                    break;
                case DayOfWeek.Thursday:
                    day = 6;
                    break;
                case DayOfWeek.Friday:
                    day = 7;
                    break;
            }
            WeekdayId = day;
        }
    }
}
