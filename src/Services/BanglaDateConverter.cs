/*
 * Converts dates between the English and Bangla calendars by counting days from one fixed pairing,
 * 1/1/2020 with 17/9/1426, which is taken to hold in every year with both years shifted equally.
 * ConvertDate chooses BConvert or EConvert from the stored ConversionType. Each one walks its
 * source calendar day by day from the reference day and month to the target, then walks the other
 * calendar forward by the same number of steps. The six working day, month and year fields are
 * shared by both step helpers, NextDay and FindWeekday, so each conversion leaves behind the
 * current date pair that NextDay continues from.
 */
using System;
using BanglaCalendar.Models;
namespace BanglaCalendar.Services
{
    public class BanglaDateConverter
    {
        /// <summary>
        /// Working English date, moved one day at a time by AdjustEDateUp; its year also sets the
        /// length of Bangla month 11.
        /// </summary>
        int eDay;
        int eMonth;
        int eYear;
        int bDay;
        int bMonth;
        int bYear;

        CustomDate eDateRef;
        CustomDate bDateRef;
        ConversionType conversionType;
        CustomDate eDate;
        CustomDate bDate;
        int weekDayId;

        /// <summary>
        /// Today's date is converted last, once the reference pair and direction exist, so the
        /// working fields are filled and NextDay can run at once.
        /// </summary>
        public BanglaDateConverter()
        {
            eDateRef = new CustomDate();
            bDateRef = new CustomDate();
            eDateRef.Day = 1;
            eDateRef.Month = 1;
            eDateRef.Year = 2020;
            bDateRef.Day = 17;
            bDateRef.Month = 9;
            bDateRef.Year = 1426;
            conversionType = ConversionType.ToBangla;
            eDate = new CustomDate();
            bDate = new CustomDate();
            DateTime today = DateTime.Now;
            ConvertDate(today.Day, today.Month, today.Year);
        }

        public ConversionType ConversionType
        {
            get { return conversionType; }
            set { conversionType = value; }
        }

        public CustomDate EnglishDate { get { return eDate; } }
        public CustomDate BanglaDate { get { return bDate; } }
        public int WeekDay { get { return weekDayId; } }
        public DayOfWeek DayOfWeek { get; set; }


        /// <summary>
        /// The direction is kept, so later three-argument calls convert the same way.
        /// </summary>
        public CustomDate ConvertDate(int day, int month, int year, ConversionType cType)
        {
            ConversionType = cType;
            return ConvertDate(day, month, year);
        }

        public CustomDate ConvertDate(int day, int month, int year)
        {
            if (ConversionType == ConversionType.ToBangla)
            {
                eDate = new CustomDate(day, month, year);
                BConvert();
                FindWeekday();
                return bDate;
            }
            bDate = new CustomDate(day, month, year);
            EConvert();
            FindWeekday();
            return eDate;
        }

        /// <summary>
        /// Continues from where the last conversion left the working fields; the English side moves
        /// first because AdjustBDateUp reads the updated eYear.
        /// </summary>
        public void NextDay()
        {
            eDay++;
            AdjustEDateUp();
            eDate = new CustomDate(eDay, eMonth, eYear);
            bDay++;
            AdjustBDateUp();
            bDate = new CustomDate(bDay, bMonth, bYear);
            FindWeekday();
        }

        #region Convert Eng to Bang
        /// <summary>
        /// Example: for 14/4/2021, bYear becomes 1427 and the English walk from 1/1/2021 takes
        /// 31+28+31+13 = 103 steps. The Bangla walk then takes those 103 steps from 17/9/1427
        /// through month 9 (14 steps), month 10 (30), month 11 (29, since 2021 is not divisible by
        /// 4) and month 12 (30), ending at 1/1/1428.
        /// </summary>
        private void BConvert()
        {
            int i = 0;
            int loopIndex = 0;
            eDay = eDateRef.Day;
            eMonth = eDateRef.Month;
            eYear = eDate.Year;
            bDay = bDateRef.Day;
            bMonth = bDateRef.Month;
            bYear = bDateRef.Year;
            if (eYear > eDateRef.Year)
            {
                for (i = eDateRef.Year + 1; i <= eYear; i++)
                {
                    bYear++;
                }
            }
            else if (eYear < eDateRef.Year)
            {
                for (i = eDateRef.Year - 1; i >= eYear; i--)
                {
                    bYear--;
                }
            }

            // Counts days from 1 January of the target year to its day and month; a pair that is
            // never reached, such as 30/2 or month 13, runs past 365 steps and is rejected.
            var d = eDate.Day;
            var m = eDate.Month;
            while (d != eDay || m != eMonth)
            {
                eDay++;
                AdjustEDateUp();
                loopIndex++;
                if (loopIndex > 365)
                {
                    throw new Exception("Invalid date provided.");
                }
            }

            for (i = 1; i <= loopIndex; i++)
            {
                bDay++;
                AdjustBDateUp();
            }
            bDate = new CustomDate(bDay, bMonth, bYear);
        }
        #endregion

        #region Convert Bang to Eng
        /// <summary>
        /// Reverse walk. Example: 1/1/1428 falls before 17/9, so its walk starts in Bangla year
        /// 1427, which gives English year 2021; 103 Bangla steps from 17/9 reach 1/1, and 103
        /// English steps from 1/1/2021 give 14/4/2021.
        /// </summary>
        private void EConvert()
        {
            int i = 0;
            int loopIndex = 0;
            bDay = bDateRef.Day;
            bMonth = bDateRef.Month;
            // Dates from 17/9 to the end of the year start their walk from 17/9 of their own
            // Bangla year, and earlier dates from 17/9 of the year before, so the walk only runs
            // forward.
            if (bDate.Month == 9 && bDate.Day >= bDay || bDate.Month > 9)
            {
                bYear = bDate.Year;
            }
            else
            {
                bYear = bDate.Year - 1;
            }
            eDay = eDateRef.Day;
            eMonth = eDateRef.Month;
            eYear = eDateRef.Year;
            // eYear must be final before the Bangla walk below, since AdjustBDateUp reads it for
            // month 11.
            if (bYear > bDateRef.Year)
            {
                for (i = bDateRef.Year + 1; i <= bYear; i++)
                {
                    eYear++;
                }
            }
            else if (bYear < bDateRef.Year)
            {
                for (i = bDateRef.Year - 1; i >= bYear; i--)
                {
                    eYear--;
                }
            }

            var d = bDate.Day;
            var m = bDate.Month;
            while (d != bDay || m != bMonth)
            {
                bDay++;
                AdjustBDateUp();
                loopIndex++;
                if (loopIndex > 365)
                {
                    throw new Exception("Invalid date provided.");
                }
            }

            for (i = 1; i <= loopIndex; i++)
            {
                eDay++;
                AdjustEDateUp();
            }
            eDate = new CustomDate(eDay, eMonth, eYear);
        }

        /// <summary>
        /// Handles one day of overflow per call: a day past the month's end becomes day 1 of the
        /// next month, and month 13 becomes January of the next year. February has 29 days only
        /// when the year is divisible by 4.
        /// </summary>
        private void AdjustEDateUp()
        {
            if (eDay > 28)
            {
                if (eMonth == 1 || eMonth == 3 || eMonth == 5 || eMonth == 7 || eMonth == 8 || eMonth == 10 || eMonth == 12)
                {
                    if (eDay > 31)
                    {
                        eDay = 1;
                        eMonth += 1;
                    }
                }
                else if (eMonth == 4 || eMonth == 6 || eMonth == 9 || eMonth == 11)
                {
                    if (eDay > 30)
                    {
                        eDay = 1;
                        eMonth += 1;
                    }
                }
                else if (eMonth == 2)
                {
                    if (eYear % 4 != 0)
                    {
                        eDay = 1;
                        eMonth += 1;
                    }
                    else if (eDay > 29)
                    {
                        eDay = 1;
                        eMonth += 1;
                    }
                }
            }
            if (eMonth > 12)
            {
                eMonth = 1;
                eYear += 1;
            }
        }

        /// <summary>
        /// Bangla months 1 to 6 have 31 days and months 7 to 10 and 12 have 30. Month 11 has 30
        /// days when eYear, the English year, is divisible by 4, and 29 otherwise; month 13 wraps
        /// to month 1 of the next Bangla year.
        /// </summary>
        private void AdjustBDateUp()
        {
            if (bMonth == 11)
            {
                if (eYear % 100 == 0 || eYear % 4 == 0)
                {
                    if (bDay > 30)
                    {
                        bDay = 1;
                        bMonth += 1;
                    }
                }
                else
                {
                    if (bDay > 29)
                    {
                        bDay = 1;
                        bMonth += 1;
                    }
                }
            }
            else
            {
                if (bDay > 30)
                {
                    if (bMonth == 1 || bMonth == 2 || bMonth == 3 || bMonth == 4 || bMonth == 5 || bMonth == 6)
                    {
                        if (bDay > 31)
                        {
                            bDay = 1;
                            bMonth += 1;
                        }
                    }
                    else if (bMonth == 7 || bMonth == 8 || bMonth == 9 || bMonth == 10 || bMonth == 12)
                    {
                        bDay = 1;
                        bMonth += 1;
                    }
                }
            }
            if (bMonth > 12)
            {
                bMonth = 1;
                bYear += 1;
            }
        }
        #endregion

        /// <summary>
        /// Maps the working English date's weekday to 1 for Saturday through 7 for Friday; if the
        /// fields form no valid date, the exception is swallowed and the previous DayOfWeek is
        /// reused.
        /// </summary>
        private void FindWeekday()
        {
            int day = 0;
            try
            {
                DateTime eDate = new DateTime(eYear, eMonth, eDay);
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
            weekDayId = day;
        }
    }
}
