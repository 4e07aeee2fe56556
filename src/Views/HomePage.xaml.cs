/*
 * Builds a home page that shows today's date three ways (Bangla, Gregorian and Hijri), each as
 * day, full month name and year written with Bangla digits, plus the full weekday name. Four
 * buttons each move to a different menu section through the application's root page, with a
 * spinner shown while that navigation is awaited.
 */
using BanglaCalendar.Models;
using BanglaCalendar.Services;

using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BanglaCalendar.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {        
        /// <summary>
        /// Resolves to null when the application's main page is not a MainPage.
        /// </summary>
        MainPage RootPage => Application.Current.MainPage as MainPage;             
        public HomePage()
        {
            InitializeComponent();
            BanglaDateConverter banglaDateConverter = new BanglaDateConverter();
            HijriDateConverter hijriDateConverter = new HijriDateConverter();
            DateTime today = DateTime.Now;
            // HijriDate is read only after this call has been given today's day, month and year.
            hijriDateConverter.GregToHijri(today.Day, today.Month, today.Year);
            // Each date string takes the form day, space, month name, space, year, with the digits
            // of the day and year converted to Bangla.
            string banglaDate = Utility.ConvertNumberToBangla(banglaDateConverter.BanglaDate.Day.ToString()) + " " + Utility.GetBanglaMonthName(banglaDateConverter.BanglaDate.Month, MonthNameType.FullName) + " " + Utility.ConvertNumberToBangla(banglaDateConverter.BanglaDate.Year.ToString());
            string englishDate = Utility.ConvertNumberToBangla(banglaDateConverter.EnglishDate.Day.ToString()) + " " + Utility.GetEnglishMonthName(banglaDateConverter.EnglishDate.Month, MonthNameType.FullName) + " " + Utility.ConvertNumberToBangla(banglaDateConverter.EnglishDate.Year.ToString());
            string hijriDate = Utility.ConvertNumberToBangla(hijriDateConverter.HijriDate.Day.ToString()) + " " + Utility.GetHijriMonthName(hijriDateConverter.HijriDate.Month, MonthNameType.FullName) + " " + Utility.ConvertNumberToBangla(hijriDateConverter.HijriDate.Year.ToString());
            // The weekday comes from the Bangla converter, not the Hijri one.
            string weekday = Utility.GetWeekdayName(banglaDateConverter.WeekDay, WeekdayType.FullName);
            lblBanglaDate.Text = banglaDate;
            lblEnglishDate.Text = englishDate;
            lblHijriDate.Text = hijriDate;
            lblWeekday.Text = weekday;
        }
        async void BanglaCalendar_ClickedAsync(object sender, EventArgs e)
        {
            // The spinner stays visible until the awaited navigation finishes.
            spinner.IsVisible = true;
            await RootPage.NavigateFromMenu((int)MenuItemType.BanglaCalendar);            
            spinner.IsVisible = false;
        }
        async void EnglishCalendar_ClickedAsync(object sender, EventArgs e)
        {
            spinner.IsVisible = true;
            await RootPage.NavigateFromMenu((int)MenuItemType.EnglishCalendar);
            spinner.IsVisible = false;
        }
        async void HijriCalendar_ClickedAsync(object sender, EventArgs e)
        {
            spinner.IsVisible = true;
            await RootPage.NavigateFromMenu((int)MenuItemType.HijriCalendar);
            spinner.IsVisible = false;
        }
        async void Services_ClickedAsync(object sender, EventArgs e)
        {
            spinner.IsVisible = true;
            // Maps to the OtherServices menu entry, not to an item named Services.
            await RootPage.NavigateFromMenu((int)MenuItemType.OtherServices);
            spinner.IsVisible = false;
        }
    }
}
