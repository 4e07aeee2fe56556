/*
 * Checks the screens other than the calendar grids: the home page's dates, the menu's navigation
 * and selection, the home buttons, the date detail view, the info page, and the links on Other
 * Services, About Us and the menu. Expected dates are worked out here without the app's
 * converters. Bangla dates come from the 14 April rule in BanglaToday, Hijri dates from .NET's
 * UmAlQuraCalendar. TapAll fires every tap recognizer and button, and Phone.Output collects what
 * is written. Because the phone's OpenUriAction writes "open " and the address, the collected text
 * lists each address a tap opened.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BanglaCalendar.Models;
using BanglaCalendar.Services;
using BanglaCalendar.Views;
using Xamarin.Forms;
using Xunit;

namespace BanglaCalendar.Tests
{
    public class ScreenTests
    {
        /// <summary>
        /// The Bengali digits ০ to ৯ are consecutive characters, so adding a digit's offset from
        /// '0' maps it: 14 becomes "১৪".
        /// </summary>
        static string Bangla(int number) => string.Concat(number.ToString().Select(digit => (char)('০' + digit - '0')));

        /// <summary>
        /// Today in the Bangla calendar: 1 Boishakh is 14 April; Boishakh to Ashwin have 31 days,
        /// the rest 30, but Falgun 29 outside a Gregorian leap year.
        /// </summary>
        static (int Day, int Month, int Year) BanglaToday()
        {
            DateTime today = DateTime.Today;
            // Before 14 April the Bangla year began in the previous Gregorian year; 1 March 2024
            // counts from 14 April 2023.
            int year = today >= new DateTime(today.Year, 4, 14) ? today.Year : today.Year - 1;
            // This counts days since 1 Boishakh from zero.
            int day = (today - new DateTime(year, 4, 14)).Days;
            // Falgun, the 11th month, falls in February and March of the next Gregorian year, so
            // the leap test uses year + 1.
            int[] lengths = { 31, 31, 31, 31, 31, 31, 30, 30, 30, 30, DateTime.IsLeapYear(year + 1) ? 30 : 29, 30 };
            int month = 1;
            // Month lengths are subtracted until the rest fits. For 16 December 2019, day 246
            // minus six 31s gives 60, minus two 30s gives 0, so the date is 1 Poush.
            while (day >= lengths[month - 1])
            {
                day -= lengths[month - 1];
                month++;
            }

            // The Bangla year is the Gregorian year of its 1 Boishakh minus 593, so 2019 gives
            // 1426.
            return (day + 1, month, year - 593);
        }

        static List<Button> HomeButtons(HomePage home)
        {
            // This follows the home page's layout: a ScrollView holds an AbsoluteLayout whose
            // first child holds the buttons. Buttons 0 to 3 open the Bangla, English and Hijri
            // calendars and Other Services.
            var stack = (StackLayout)((AbsoluteLayout)((ScrollView)home.Content).Content).Children[0];
            return stack.Children.OfType<Button>().ToList();
        }

        /// <summary>
        /// Taps every tapped view and span of the page, as a finger would, and returns the
        /// addresses opened.
        /// </summary>
        static string TapAll(Element root)
        {
            return Phone.Output(() =>
            {
                foreach (View view in root.Descendants().OfType<View>())
                {
                    // Tap recognizers on the spans of formatted text are collected too, since a
                    // link inside a label sits on the span, not the label.
                    IEnumerable<IGestureRecognizer> spans = (view as Label)?.FormattedText?.Spans.SelectMany(span => span.GestureRecognizers) ?? Enumerable.Empty<IGestureRecognizer>();
                    foreach (TapGestureRecognizer tap in view.GestureRecognizers.Concat(spans).OfType<TapGestureRecognizer>())
                    {
                        tap.SendTapped(view);
                    }

                    // Buttons get a click as well, so addresses opened from button handlers are
                    // counted too.
                    if (view is Button button)
                    {
                        Phone.Click(button);
                    }
                }
            });
        }

        [Fact]
        public void HomeShowsTodayInTheThreeCalendars()
        {
            Phone.Start();
            var home = (HomePage)Phone.Shown;
            DateTime today = DateTime.Today;
            var bangla = BanglaToday();
            var hijri = new UmAlQuraCalendar();
            // Indexed by DayOfWeek, which numbers Sunday 0.
            string[] weekdays = { "রবিবার", "সোমবার", "মঙ্গলবার", "বুধবার", "বৃহস্পতিবার", "শুক্রবার", "শনিবার" };

            Assert.Equal($"{Bangla(today.Day)} {Utility.GetEnglishMonthName(today.Month, MonthNameType.FullName)} {Bangla(today.Year)}", home.FindByName<Label>("lblEnglishDate").Text);
            Assert.Equal($"{Bangla(bangla.Day)} {Utility.GetBanglaMonthName(bangla.Month, MonthNameType.FullName)} {Bangla(bangla.Year)}", home.FindByName<Label>("lblBanglaDate").Text);
            Assert.Equal($"{Bangla(hijri.GetDayOfMonth(today))} {Utility.GetHijriMonthName(hijri.GetMonth(today), MonthNameType.FullName)} {Bangla(hijri.GetYear(today))}", home.FindByName<Label>("lblHijriDate").Text);
            Assert.Equal(weekdays[(int)today.DayOfWeek], home.FindByName<Label>("lblWeekday").Text);
        }

        [Fact]
        public void MenuShowsEachPageOnceAndHighlightsThePageShown()
        {
            Phone.Start();
            var pages = new Dictionary<MenuItemType, Type>
            {
                { MenuItemType.BanglaCalendar, typeof(BanglaCalendarPage) },
                { MenuItemType.EnglishCalendar, typeof(EnglishCalendarPage) },
                { MenuItemType.HijriCalendar, typeof(HijriCalendarPage) },
                { MenuItemType.CalendarInfo, typeof(CalendarInfoPage) },
                { MenuItemType.OtherServices, typeof(OtherServicesPage) },
                { MenuItemType.AboutUs, typeof(AboutUsPage) },
                { MenuItemType.Home, typeof(HomePage) },
            };
            foreach (var page in pages)
            {
                // Each menu item must bring up its own page type.
                Assert.IsType(page.Value, Phone.Choose(page.Key));
            }

            var calendar = (BanglaCalendarPage)Phone.Choose(MenuItemType.BanglaCalendar);
            calendar.SendAppearing();
            Page shown = Phone.Main.Detail;
            Phone.Menu.SelectedItem = null;
            // Choosing the page already shown again must keep the same detail page and leave
            // ResetView false.
            Phone.Choose(MenuItemType.BanglaCalendar);
            Assert.Same(shown, Phone.Main.Detail);
            Assert.False(calendar.ResetView);

            Phone.Choose(MenuItemType.Home);
            // Button 2 opens the Hijri calendar, and the menu's selection must follow to that
            // item.
            Phone.Click(HomeButtons((HomePage)Phone.Shown)[2]);
            Assert.IsType<HijriCalendarPage>(Phone.Shown);
            Assert.Equal(MenuItemType.HijriCalendar, ((HomeMenuItem)Phone.Menu.SelectedItem).Id);
        }

        [Fact]
        public void HomeButtonsShowTheCalendarsAndOtherServices()
        {
            Phone.Start();
            var home = (HomePage)Phone.Shown;
            Type[] pages = { typeof(BanglaCalendarPage), typeof(EnglishCalendarPage), typeof(HijriCalendarPage), typeof(OtherServicesPage) };
            for (int i = 0; i < pages.Length; i++)
            {
                Phone.Click(HomeButtons(home)[i]);
                Assert.IsType(pages[i], Phone.Shown);
                Phone.Choose(MenuItemType.Home);
            }
        }

        [Fact]
        public void DateDetailShowsOneDayInTheThreeCalendars()
        {
            Phone.Start();
            // 14 April 2024 is 1 Boishakh 1431, 5 Shawwal 1445 and a Sunday, so one date exercises
            // all four labels.
            var detail = new DateDetailView { EnglishDate = new CustomDate(14, 4, 2024) };
            string[] labels = { "lblBanglaDate", "lblEnglishDate", "lblHijriDate", "lblWeekday" };
            Assert.Equal(new[] { "১ বৈশাখ ১৪৩১", "১৪ এপ্রিল ২০২৪", "৫ শাওয়াল ১৪৪৫", "রবিবার" }, labels.Select(name => detail.FindByName<Label>(name).Text));
        }

        [Fact]
        public void CalendarInfoOpensWithItsText()
        {
            Phone.Start();
            var info = Assert.IsType<CalendarInfoPage>(Phone.Choose(MenuItemType.CalendarInfo));
            Assert.Contains(info.Descendants().OfType<Label>(), label => label.Text == "হিজরী ক্যালেন্ডার সম্পর্কে তথ্য");
        }

        [Fact]
        public void OtherServicesButtonsAndIntroOpenTheirAddresses()
        {
            Phone.Start();
            string opened = TapAll(Phone.Choose(MenuItemType.OtherServices));
            // RemoveEmptyEntries drops the empty piece after the final newline, and Distinct
            // counts an address opened twice only once.
            Assert.Equal(9, opened.Split('\n', StringSplitOptions.RemoveEmptyEntries).Distinct().Count());
            // The first tapped view in tree order must open the service's home address.
            Assert.StartsWith("open https://services.example/\n", opened);
            Assert.Contains("open https://services.example/date/\n", opened);
        }

        [Fact]
        public void AboutUsAndMenuLinksOpenTheirAddresses()
        {
            Phone.Start();
            string opened = TapAll(Phone.Choose(MenuItemType.AboutUs));
            Assert.Contains("open https://digonto.example/\n", opened);
            Assert.Contains("open mailto:calendar@digonto.example\n", opened);
            Assert.Contains("open tel:+15550100123\n", opened);
            Assert.Contains("open http://www.song-lyrics.example/\n", opened);
            // The menu must open exactly one address, and only once.
            Assert.Equal("open http://www.vendor-site.example/\n", TapAll(Phone.Main.Master));
        }
    }
}
