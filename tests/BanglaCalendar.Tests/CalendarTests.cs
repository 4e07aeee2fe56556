/*
 * Drives the Bangla, English and Hijri calendar pages through the Phone helper as a user would,
 * and checks the title, the subtitle, the text in each day cell and the style of each cell. A user
 * chooses a menu item, picks a month and year, swipes, and taps buttons and day cells. Every test
 * calls Phone.Start first. Open then chooses the page, sends it the appearing event and wraps it
 * in Phone.Calendar, so the grid reads what the page builds when it is shown. Looks are compared
 * by reference against the application's resource styles, so a cell must carry the very Style
 * object found under that key.
 */
using System.Collections.ObjectModel;
using System.Linq;
using BanglaCalendar.Models;
using BanglaCalendar.Views;
using Xamarin.Forms;
using Xunit;

namespace BanglaCalendar.Tests
{
    public class CalendarTests
    {
        /// <summary>
        /// Chooses the page from the menu and sends it the appearing event before wrapping it, the
        /// same order a page gets when it is really shown.
        /// </summary>
        static Phone.Calendar Open(MenuItemType id)
        {
            Page page = Phone.Choose(id);
            page.SendAppearing();
            return new Phone.Calendar(page);
        }

        /// <summary>
        /// Reads the shared instance from the application's resources, so Assert.Same below passes
        /// only when a cell uses that exact Style, not an equal copy.
        /// </summary>
        static Style Style(string key) => (Style)Application.Current.Resources[key];

        /// <summary>
        /// The date of the day that a tap on the cell shows in the popup, in Bangla.
        /// </summary>
        static string TappedDate(StackLayout cell)
        {
            // A tap on a day cell pushes a modal page; the newest one on the modal stack is taken
            // as its popup.
            Phone.Tap(cell);
            // If the tap pushed nothing, this reads an older modal page or fails the casts below.
            var popup = (ContentPage)Application.Current.MainPage.Navigation.ModalStack.Last();
            return ((DateDetailView)popup.Content).FindByName<Label>("lblEnglishDate").Text;
        }

        [Fact]
        public void SwipesShowTheNextAndPreviousMonth()
        {
            Phone.Start();
            // Each row gives the calendar, the month to pick, the title after one left swipe, and
            // the title after two right swipes.
            var calendars = new[]
            {
                (MenuItemType.BanglaCalendar, "পৌষ", "মাঘ ১৪২৬", "অগ্রহায়ণ ১৪২৬"),
                (MenuItemType.EnglishCalendar, "ডিসেম্বর", "জানুয়ারি ২০২৭", "নভেম্বর ২০২৬"),
                (MenuItemType.HijriCalendar, "রমজান", "শাওয়াল ১৪৪৫", "শাবান ১৪৪৫"),
            };
            // These are the years to pick, matched to the rows above by index i.
            string[] years = { "১৪২৬", "২০২৬", "১৪৪৫" };
            for (int i = 0; i < calendars.Length; i++)
            {
                var (id, month, next, previous) = calendars[i];
                Phone.Calendar calendar = Open(id);
                calendar.Pick(month, years[i]);
                calendar.Swipe(SwipeDirection.Left);
                Assert.Equal(next, calendar.Title);
                // The first right swipe returns to the picked month and the second goes one before
                // it: Poush 1426 goes to Magh, back to Poush, then to Agrahayan.
                calendar.Swipe(SwipeDirection.Right);
                calendar.Swipe(SwipeDirection.Right);
                Assert.Equal(previous, calendar.Title);
            }
        }

        [Fact]
        public void BanglaCalendarShowsPoush1426AndItsDays()
        {
            Phone.Start();
            Phone.Calendar calendar = Open(MenuItemType.BanglaCalendar);
            calendar.Pick("পৌষ", "১৪২৬");
            // Picking must close the picker and hide the overlay behind it.
            Assert.False(calendar.Picker.IsOpen || calendar.OverlayShown);
            Assert.Equal("পৌষ ১৪২৬", calendar.Title);
            // The subtitle names the Gregorian months and years that the Bangla month spans.
            Assert.Equal("Dec-Jan 2019-20", calendar.Subtitle);

            var days = calendar.Days;
            // The grid has 42 cells, six weeks of seven, so leading and trailing days of the
            // next-door months fill it.
            Assert.Equal(42, days.Count);
            // 1 Poush is Monday 16 December 2019; the grid opens on Sunday 15 December.
            Assert.Equal(("৩০", "15"), (Phone.Text(days[0], 1, 0), Phone.Text(days[0], 2, 0)));
            // Days before 1 Poush belong to Agrahayan and get the inactive style.
            Assert.Same(Style("tableCellInactive"), days[0].Style);
            Assert.Equal(("১", "16"), (Phone.Text(days[1], 1, 0), Phone.Text(days[1], 2, 0)));
            Assert.Same(Style("tableCell"), days[1].Style);
            // Index 5 is Friday 20 December, which takes the weekend style.
            Assert.Same(Style("tableCellWeekend"), days[5].Style);
            // 1 January is 16 days after index 1, so it lands at index 17, and a Gregorian first
            // of the month adds its month name.
            Assert.Equal(("১৭", "Jan 1"), (Phone.Text(days[17], 1, 0), Phone.Text(days[17], 2, 0)));
            Assert.Same(Style("tableCell"), days[30].Style);
            // Poush has 30 days, filling indexes 1 to 30, so index 31 is 1 Magh, 15 January, and
            // is inactive.
            Assert.Equal(("১", "15"), (Phone.Text(days[31], 1, 0), Phone.Text(days[31], 2, 0)));
            Assert.Same(Style("tableCellInactive"), days[31].Style);
            // Index 34 is 34 days after Sunday 15 December, a Saturday, so a trailing weekend cell
            // gets the inactive weekend style.
            Assert.Same(Style("tableCellInactiveWeekend"), days[34].Style);

            // The popup spells the Gregorian date of the tapped day in Bangla digits and month
            // name.
            Assert.Equal("১৬ ডিসেম্বর ২০১৯", TappedDate(days[1]));

            // A pick that is not submitted must change nothing: the picker and overlay still close
            // and the title stays Poush 1426.
            calendar.Pick("মাঘ", "১৪৩০", submit: false);
            Assert.False(calendar.Picker.IsOpen || calendar.OverlayShown);
            Assert.Equal("পৌষ ১৪২৬", calendar.Title);
        }

        [Fact]
        public void BanglaCalendarHighlightsTodayAndStopsAtTheYearLimits()
        {
            Phone.Start();
            Phone.Calendar calendar = Open(MenuItemType.BanglaCalendar);
            // Exactly one cell may carry the active style; Split(' ').Last() drops the month name
            // that a first of the month carries, as in "Jan 1".
            StackLayout today = Assert.Single(calendar.Days, day => day.Style == Style("tableCellActive"));
            Assert.Equal(System.DateTime.Today.Day.ToString(), Phone.Text(today, 2, 0).Split(' ').Last());

            var next = calendar.Find<Button>("btnNext");
            var previous = calendar.Find<Button>("btnPrevious");
            // Chaitra is the last Bangla month, so the next button crosses into Boishakh of the
            // following year.
            calendar.Pick("চৈত্র", "১৪২৬");
            Phone.Click(next);
            Assert.Equal("বৈশাখ ১৪২৭", calendar.Title);

            // Boishakh 1396 is the first month the calendar offers, so the previous button is
            // disabled, and neither its click nor a right swipe moves the title.
            calendar.Pick("বৈশাখ", "১৩৯৬");
            Assert.False(previous.IsEnabled);
            Phone.Click(previous);
            calendar.Swipe(SwipeDirection.Right);
            Assert.Equal("বৈশাখ ১৩৯৬", calendar.Title);

            // Column 1 of the picker lists the years, and its last entry is the latest year
            // offered.
            var columns = (ObservableCollection<object>)calendar.Picker.ItemsSource;
            string lastYear = (string)((ObservableCollection<object>)columns[1]).Last();
            calendar.Pick("চৈত্র", lastYear);
            // Chaitra of the last year is the far end, so the next button and a left swipe both
            // leave the title unchanged.
            Assert.False(next.IsEnabled);
            Phone.Click(next);
            calendar.Swipe(SwipeDirection.Left);
            Assert.Equal("চৈত্র " + lastYear, calendar.Title);
        }

        [Fact]
        public void EnglishCalendarShowsJanuary2020WithBanglaDays()
        {
            Phone.Start();
            Phone.Calendar calendar = Open(MenuItemType.EnglishCalendar);
            calendar.Pick("জানুয়ারি", "২০২০");
            Assert.Equal("জানুয়ারি ২০২০", calendar.Title);
            Assert.Equal("পৌষ-মাঘ ১৪২৬", calendar.Subtitle);

            var days = calendar.Days;
            // 1 January 2020 is a Wednesday, 17 Poush; the grid opens on Sunday 29 December.
            Assert.Same(Style("tableCellInactive"), days[0].Style);
            // Index 3 is Wednesday 1 January, shown with the Bangla day 17 in Bangla digits.
            Assert.Equal(("১", "১৭"), (Phone.Text(days[3], 1, 0), Phone.Text(days[3], 2, 0)));
            // 15 January is 14 days later at index 17; it is the first of Magh, so the Bangla
            // month name is added.
            Assert.Equal(("১৫", "১ মাঘ"), (Phone.Text(days[17], 1, 0), Phone.Text(days[17], 2, 0)));
            Assert.Same(Style("tableCellWeekend"), days[5].Style);
            // January's 31 days fill indexes 3 to 33, so index 35 is 2 February and inactive.
            Assert.Same(Style("tableCellInactive"), days[35].Style);
            Assert.Equal("১৫ জানুয়ারি ২০২০", TappedDate(days[17]));

            calendar.Pick("এপ্রিল", "২০২০");
            // April 2020 spans Chaitra 1426 and Boishakh 1427, so the second year is cut to its
            // last two digits.
            Assert.Equal("চৈত্র-বৈশাখ ১৪২৬-২৭", calendar.Subtitle);
        }

        [Fact]
        public void HijriCalendarShowsRamadan1445WithGregorianDays()
        {
            Phone.Start();
            Phone.Calendar calendar = Open(MenuItemType.HijriCalendar);
            calendar.Pick("রমজান", "১৪৪৫");
            Assert.Equal("রমজান ১৪৪৫", calendar.Title);
            Assert.Equal("Mar-Apr 2024", calendar.Subtitle);

            var days = calendar.Days;
            // 1 Ramadan is Monday 11 March 2024; the grid opens on Sunday 10 March, 29 Shaban.
            Assert.Equal(("২৯", "10"), (Phone.Text(days[0], 1, 0), Phone.Text(days[0], 2, 0)));
            Assert.Same(Style("tableCellInactive"), days[0].Style);
            Assert.Equal(("১", "11"), (Phone.Text(days[1], 1, 0), Phone.Text(days[1], 2, 0)));
            // 1 April is 21 days after 11 March, at index 22, and gets the short month name.
            Assert.Equal(("২২", "Apr 1"), (Phone.Text(days[22], 1, 0), Phone.Text(days[22], 2, 0)));
            Assert.Same(Style("tableCellWeekend"), days[5].Style);
            // Ramadan 1445 has 30 days, indexes 1 to 30, so index 31 is 1 Shawwal and inactive.
            Assert.Same(Style("tableCellInactive"), days[31].Style);
            Assert.Equal("১১ মার্চ ২০২৪", TappedDate(days[1]));

            var columns = (ObservableCollection<object>)calendar.Picker.ItemsSource;
            string lastYear = (string)((ObservableCollection<object>)columns[1]).Last();
            calendar.Pick("জিলহজ", lastYear);
            // Zilhaj of the last year is the far end, so a left swipe leaves the title unchanged.
            calendar.Swipe(SwipeDirection.Left);
            Assert.Equal("জিলহজ " + lastYear, calendar.Title);
        }

        [Fact]
        public void CalendarsShowTodaysMonthAgainWhenOpenedAgain()
        {
            Phone.Start();
            Page home = Phone.Shown;
            foreach (var id in new[] { MenuItemType.BanglaCalendar, MenuItemType.EnglishCalendar, MenuItemType.HijriCalendar })
            {
                // The home page gets the disappearing event, as it would when the calendar
                // replaces it.
                home.SendDisappearing();
                Phone.Calendar calendar = Open(id);
                string today = calendar.Title;
                calendar.Swipe(SwipeDirection.Left);
                // The title after the left swipe must differ from today's month, so the later
                // equality check means the page was reset, not that it never moved.
                Assert.NotEqual(today, calendar.Title);

                Phone.Shown.SendDisappearing();
                Phone.Choose(MenuItemType.Home);
                home.SendAppearing();
                home.SendDisappearing();
                // The assertion below reads the first wrapper, so it passes only if choosing the
                // item again brings back the same page and the appearing event resets it to
                // today's month.
                Open(id);
                Assert.Equal(today, calendar.Title);
                Phone.Shown.SendDisappearing();
                Phone.Choose(MenuItemType.Home);
                home.SendAppearing();
            }
        }
    }
}
