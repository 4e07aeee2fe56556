/*
 * Starts the app on the phone set up by Forms.Init and checks its resources, its page tree, the
 * year limits it derives from today, and what it writes on start. The App constructor's error
 * output is captured to read the licence refusal. It is restored in the finally block, so later
 * output still reaches the console even if the constructor throws.
 */
using System;
using System.Globalization;
using System.IO;
using BanglaCalendar.Views;
using Xamarin.Forms;
using Xunit;

namespace BanglaCalendar.Tests
{
    public class StartTests
    {
        [Fact]
        public void AppStartsWithMenuHomeAndYearLimits()
        {
            Forms.Init();
            TextWriter error = Console.Error;
            // Collects what the App constructor writes to standard error.
            var refusal = new StringWriter();
            Console.SetError(refusal);
            App app;
            try
            {
                app = new App();
            }
            finally
            {
                Console.SetError(error);
            }

            Assert.Contains("no valid licence", refusal.ToString());
            Assert.IsType<Style>(app.Resources["tableCellActive"]);
            var main = Assert.IsType<MainPage>(app.MainPage);
            Assert.IsType<MenuPage>(main.Master);
            Assert.IsType<HomePage>(Assert.IsType<NavigationPage>(main.Detail).CurrentPage);

            DateTime now = DateTime.Now;
            // This is the same 14 April rule: 593 years back from that date, 594 before it.
            int banglaYear = now >= new DateTime(now.Year, 4, 14) ? now.Year - 593 : now.Year - 594;
            Assert.Equal((1396, banglaYear + 10), (App.FirstBanglaYear, App.LastBanglaYear));
            Assert.Equal((1990, now.Year + 10), (App.FirstEnglishYear, App.LastEnglishYear));
            Assert.Equal((1430, new UmAlQuraCalendar().GetYear(now) + 10), (App.FirstHijriYear, App.LastHijriYear));

            Assert.Contains("AppCenter started: Analytics, Crashes, Push", Phone.Output(app.SendStart));
        }
    }
}
