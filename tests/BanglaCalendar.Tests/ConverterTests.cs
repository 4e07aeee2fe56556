/*
 * Checks the date services with known dates. BanglaDateConverter and HijriDateConverter are tested
 * both ways, and NextDay moves the dates they last converted. It also checks the StartOfWeek
 * extension and the Utility helpers for digits and names. A converter keeps its last result in
 * BanglaDate and EnglishDate, or HijriDate and GregDate, and NextDay advances both dates together.
 * Assert.Throws<Exception> in xUnit matches only the exact type Exception, so a derived exception
 * would fail these tests.
 */
using System;
using BanglaCalendar.Models;
using BanglaCalendar.Services;
using Xunit;

namespace BanglaCalendar.Tests
{
    public class ConverterTests
    {
        /// <summary>
        /// Compares day, month and year as one tuple, so a failure shows all three parts together.
        /// </summary>
        static void AssertDate(int day, int month, int year, CustomDate date)
        {
            Assert.Equal((day, month, year), (date.Day, date.Month, date.Year));
        }

        [Fact]
        public void BanglaConverterGoesBothWays()
        {
            var converter = new BanglaDateConverter();
            // 1 Boishakh falls on 14 April, so 14 April 2024 opens the year 1431.
            AssertDate(1, 1, 1431, converter.ConvertDate(14, 4, 2024, ConversionType.ToBangla));
            AssertDate(1, 9, 1426, converter.ConvertDate(16, 12, 2019, ConversionType.ToBangla));
            AssertDate(17, 9, 1426, converter.ConvertDate(1, 1, 2020, ConversionType.ToBangla));
            AssertDate(14, 4, 2024, converter.ConvertDate(1, 1, 1431, ConversionType.ToEnglish));
            AssertDate(16, 12, 2019, converter.ConvertDate(1, 9, 1426, ConversionType.ToEnglish));
            // 1396 is the first Bangla year the app offers, and it began in 1989.
            AssertDate(14, 4, 1989, converter.ConvertDate(1, 1, 1396, ConversionType.ToEnglish));
        }

        [Fact]
        public void FalgunHasThirtyDaysOnlyInAGregorianLeapYear()
        {
            var converter = new BanglaDateConverter();
            // Falgun 1430 falls in early 2024, a leap year, so it has a 30th day.
            AssertDate(14, 3, 2024, converter.ConvertDate(30, 11, 1430, ConversionType.ToEnglish));
            AssertDate(30, 11, 1430, converter.ConvertDate(14, 3, 2024, ConversionType.ToBangla));
            // Falgun 1431 falls in 2025, which is not a leap year, so 15 March is already 1
            // Chaitra and 30 Falgun 1431 throws.
            AssertDate(1, 12, 1431, converter.ConvertDate(15, 3, 2025, ConversionType.ToBangla));
            Assert.Throws<Exception>(() => converter.ConvertDate(30, 11, 1431, ConversionType.ToEnglish));
        }

        [Fact]
        public void AnImpossibleGregorianDateThrows()
        {
            Assert.Throws<Exception>(() => new BanglaDateConverter().ConvertDate(31, 2, 2023, ConversionType.ToBangla));
        }

        [Fact]
        public void BanglaNextDayCrossesMonthAndYearEnds()
        {
            var converter = new BanglaDateConverter();
            // 14 May 2024 is the 31st and last day of Boishakh, so NextDay must roll into
            // Joishtho.
            converter.ConvertDate(14, 5, 2024, ConversionType.ToBangla);
            AssertDate(31, 1, 1431, converter.BanglaDate);
            converter.NextDay();
            AssertDate(1, 2, 1431, converter.BanglaDate);
            AssertDate(15, 5, 2024, converter.EnglishDate);

            // 13 April 2024 is 30 Chaitra, the last day of 1430, so NextDay rolls over the year.
            converter.ConvertDate(13, 4, 2024, ConversionType.ToBangla);
            AssertDate(30, 12, 1430, converter.BanglaDate);
            converter.NextDay();
            AssertDate(1, 1, 1431, converter.BanglaDate);
            AssertDate(14, 4, 2024, converter.EnglishDate);
            // 14 April 2024 is a Sunday: the converters count from Saturday as 1.
            Assert.Equal(2, converter.WeekDay);
        }

        [Fact]
        public void HijriConverterUsesUmmAlQuraInItsRange()
        {
            var converter = new HijriDateConverter();
            AssertDate(1, 9, 1445, converter.GregToHijri(11, 3, 2024));
            // Monday 11 March 2024 counts from Saturday as 1: Saturday is 1, Sunday 2, Monday 3.
            Assert.Equal(3, converter.WeekdayId);
            AssertDate(11, 3, 2024, converter.HijriToGreg(1, 9, 1445));
        }

        [Fact]
        public void HijriConverterUsesTheArithmeticFormulaOutsideTheRange()
        {
            var converter = new HijriDateConverter();
            // 1 January 2080 is outside the Umm al-Qura range, so both directions must agree on
            // the arithmetic result.
            AssertDate(8, 3, 1503, converter.GregToHijri(1, 1, 2080));
            AssertDate(1, 1, 2080, converter.HijriToGreg(8, 3, 1503));
        }

        [Fact]
        public void HijriNextDayCrossesTheMonthEnd()
        {
            var converter = new HijriDateConverter();
            // 9 April 2024 is 30 Ramadan, so NextDay must roll into Shawwal while the Gregorian
            // date moves to 10 April.
            converter.GregToHijri(9, 4, 2024);
            AssertDate(30, 9, 1445, converter.HijriDate);
            converter.NextDay();
            AssertDate(1, 10, 1445, converter.HijriDate);
            AssertDate(10, 4, 2024, converter.GregDate);
        }

        [Fact]
        public void StartOfWeekGoesBackToTheDayAsked()
        {
            // The time of day is dropped: Monday 13:00 goes back to midnight on Sunday. A date
            // already on the day asked stays put, and Saturday from Monday is two days back.
            Assert.Equal(new DateTime(2019, 12, 15), new DateTime(2019, 12, 16, 13, 0, 0).StartOfWeek(DayOfWeek.Sunday));
            Assert.Equal(new DateTime(2019, 12, 15), new DateTime(2019, 12, 15).StartOfWeek(DayOfWeek.Sunday));
            Assert.Equal(new DateTime(2019, 12, 14), new DateTime(2019, 12, 16).StartOfWeek(DayOfWeek.Saturday));
        }

        [Fact]
        public void UtilityWritesBanglaDigitsAndNames()
        {
            // Only the digits change; the dash and the Latin letters pass through.
            Assert.Equal("১৪৩১-০৯ Dec", Utility.ConvertNumberToBangla("1431-09 Dec"));
            Assert.Equal("পৌষ", Utility.GetBanglaMonthName(9, MonthNameType.FullName));
            Assert.Equal("চৈত্র", Utility.GetBanglaMonthName(12, true, MonthNameType.ShortName));
            Assert.Equal("ডিসেম্বর", Utility.GetEnglishMonthName(12, MonthNameType.FullName));
            // With false the English names come in Latin letters, while the two-argument form
            // spells them in Bangla.
            Assert.Equal("Dec", Utility.GetEnglishMonthName(12, false, MonthNameType.ShortName));
            Assert.Equal("January", Utility.GetEnglishMonthName(1, false, MonthNameType.FullName));
            Assert.Equal("মহররম", Utility.GetHijriMonthName(1, MonthNameType.FullName));
            Assert.Equal("জিলহজ", Utility.GetHijriMonthName(12, MonthNameType.FullName));
            // Weekday 1 is Saturday and 7 is Friday, the same count the converters use.
            Assert.Equal("শনিবার", Utility.GetWeekdayName(1, WeekdayType.FullName));
            Assert.Equal("শুক্র", Utility.GetWeekdayName(7, WeekdayType.ShortName));
        }
    }
}
