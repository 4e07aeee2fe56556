using System;
using BanglaCalendar.Views;
using Xamarin.Forms;

namespace BanglaCalendar.Example
{
    /// <summary>
    /// Does the phone platform's part: starts the app on the stand-in phone and writes what its
    /// first screen shows.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Forms.Init();
            var app = new App();
            app.SendStart();
            app.MainPage.SendAppearing();

            var home = (HomePage)((NavigationPage)((MainPage)app.MainPage).Detail).CurrentPage;
            foreach (string name in new[] { "lblBanglaDate", "lblEnglishDate", "lblHijriDate", "lblWeekday" })
            {
                Console.WriteLine(home.FindByName<Label>(name).Text);
            }
        }
    }
}
