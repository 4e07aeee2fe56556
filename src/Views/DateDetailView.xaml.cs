/*
 * Shows one Gregorian date beside its Bangla and Hijri equivalents and its weekday name. Assigning
 * EnglishDate runs both converters, stores their results and the weekday in fields, then calls
 * DisplayDates to fill the four labels from those fields.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using BanglaCalendar.Models;
using BanglaCalendar.Services;

namespace BanglaCalendar.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DateDetailView : ContentView
    {
        CustomDate engDate;
        CustomDate bngDate;
        CustomDate hjrDate;
        string weekday;

        public CustomDate EnglishDate
        {
            get { return engDate; }

            set
            {
                engDate = value;

                // Each assignment creates fresh converters, and their results are read from
                // properties afterward, so those reads must come after the conversion calls.
                var banglaDateConverter = new BanglaDateConverter();
                var hijriDateConverter = new HijriDateConverter();

                banglaDateConverter.ConvertDate(engDate.Day, engDate.Month, engDate.Year, ConversionType.ToBangla);
                hijriDateConverter.GregToHijri(engDate.Day, engDate.Month, engDate.Year);

                bngDate = banglaDateConverter.BanglaDate;
                hjrDate = hijriDateConverter.HijriDate;

                // The weekday comes from the Bangla converter only; the Hijri conversion does not
                // affect it.
                weekday = Utility.GetWeekdayName(banglaDateConverter.WeekDay, WeekdayType.FullName);

                DisplayDates();
            }
        }

        public DateDetailView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads only the stored fields, so the labels show the most recently assigned EnglishDate.
        /// </summary>
        public void DisplayDates()
        {
            lblBanglaDate.Text = Utility.ConvertNumberToBangla(bngDate.Day.ToString()) + " "
                + Utility.GetBanglaMonthName(bngDate.Month, MonthNameType.FullName) + " "
                + Utility.ConvertNumberToBangla(bngDate.Year.ToString());
            // The Gregorian day and year are also written in Bangla numerals; only the month name
            // comes from GetEnglishMonthName.
            lblEnglishDate.Text = Utility.ConvertNumberToBangla(engDate.Day.ToString()) + " "
                + Utility.GetEnglishMonthName(engDate.Month, MonthNameType.FullName) + " "
                + Utility.ConvertNumberToBangla(engDate.Year.ToString());
            lblHijriDate.Text = Utility.ConvertNumberToBangla(hjrDate.Day.ToString()) + " "
                + Utility.GetHijriMonthName(hjrDate.Month, MonthNameType.FullName) + " "
                + Utility.ConvertNumberToBangla(hjrDate.Year.ToString());
            lblWeekday.Text = weekday;
        }
    }
}
