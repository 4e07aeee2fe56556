using BanglaCalendar.Models;

namespace BanglaCalendar.Services
{
    /// <summary>
    /// Writes numbers, month names and weekday names for display.
    /// </summary>
    public static class Utility
    {
        static readonly string[] banglaMonths = { "বৈশাখ", "জ্যৈষ্ঠ", "আষাঢ়", "শ্রাবণ", "ভাদ্র", "আশ্বিন", "কার্তিক", "অগ্রহায়ণ", "পৌষ", "মাঘ", "ফাল্গুন", "চৈত্র" };

        static readonly string[] banglaMonthsInEnglish = { "Boishakh", "Joishtho", "Asharh", "Srabon", "Bhadro", "Ashwin", "Kartik", "Ogrohayon", "Poush", "Magh", "Falgun", "Choitro" };

        static readonly string[] englishMonths = { "জানুয়ারি", "ফেব্রুয়ারি", "মার্চ", "এপ্রিল", "মে", "জুন", "জুলাই", "আগস্ট", "সেপ্টেম্বর", "অক্টোবর", "নভেম্বর", "ডিসেম্বর" };

        static readonly string[] englishMonthsInEnglish = { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };

        static readonly string[] hijriMonths = { "মহররম", "সফর", "রবিউল আউয়াল", "রবিউস সানি", "জমাদিউল আউয়াল", "জমাদিউস সানি", "রজব", "শাবান", "রমজান", "শাওয়াল", "জিলকদ", "জিলহজ" };

        /// <summary>
        /// Numbered as the converters' weekday: 1 is Saturday and 7 Friday.
        /// </summary>
        static readonly string[] weekdays = { "শনিবার", "রবিবার", "সোমবার", "মঙ্গলবার", "বুধবার", "বৃহস্পতিবার", "শুক্রবার" };

        static readonly string[] weekdaysShort = { "শনি", "রবি", "সোম", "মঙ্গল", "বুধ", "বৃহঃ", "শুক্র" };

        /// <summary>
        /// Writes each digit 0 to 9 as its Bangla digit; everything else stays.
        /// </summary>
        public static string ConvertNumberToBangla(string number)
        {
            char[] characters = number.ToCharArray();
            for (int i = 0; i < characters.Length; i++)
            {
                if (characters[i] >= '0' && characters[i] <= '9')
                {
                    characters[i] = (char)('০' + (characters[i] - '0'));
                }
            }

            return new string(characters);
        }

        public static string GetBanglaMonthName(int month, MonthNameType nameType)
        {
            return GetBanglaMonthName(month, true, nameType);
        }

        /// <summary>
        /// The Bangla month's name, in Bangla letters when abbreviated is true and in English
        /// letters otherwise.
        /// </summary>
        public static string GetBanglaMonthName(int month, bool abbreviated, MonthNameType nameType)
        {
            return abbreviated ? banglaMonths[month - 1] : ShortenInEnglish(banglaMonthsInEnglish[month - 1], nameType);
        }

        public static string GetEnglishMonthName(int month, MonthNameType nameType)
        {
            return GetEnglishMonthName(month, true, nameType);
        }

        /// <summary>
        /// The Gregorian month's name, in Bangla letters when abbreviated is true and in English
        /// letters otherwise, such as "Dec" for the short name.
        /// </summary>
        public static string GetEnglishMonthName(int month, bool abbreviated, MonthNameType nameType)
        {
            return abbreviated ? englishMonths[month - 1] : ShortenInEnglish(englishMonthsInEnglish[month - 1], nameType);
        }

        public static string GetHijriMonthName(int month, MonthNameType nameType)
        {
            return hijriMonths[month - 1];
        }

        /// <summary>
        /// The weekday's name, numbered from 1 for Saturday to 7 for Friday.
        /// </summary>
        public static string GetWeekdayName(int weekday, WeekdayType nameType)
        {
            return nameType == WeekdayType.FullName ? weekdays[weekday - 1] : weekdaysShort[weekday - 1];
        }

        /// <summary>
        /// A name in English letters is shortened to its first three; one in Bangla letters is
        /// short enough as it is.
        /// </summary>
        static string ShortenInEnglish(string name, MonthNameType nameType)
        {
            return nameType == MonthNameType.ShortName ? name.Substring(0, 3) : name;
        }
    }
}
