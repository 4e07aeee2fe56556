using System;
using System.IO;
using BanglaCalendar.Views;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BanglaCalendar.Tests
{
    /// <summary>
    /// Starts the app on the stand-in phone as the example does, and reads what the phone writes.
    /// </summary>
    static class Phone
    {
        public static App Start()
        {
            Forms.Init();
            var app = new App();
            app.SendStart();
            app.MainPage.SendAppearing();
            return app;
        }

        public static MainPage Main => (MainPage)Application.Current.MainPage;

        /// <summary>
        /// The page shown in the detail pane.
        /// </summary>
        public static Page Shown => ((NavigationPage)Main.Detail).CurrentPage;

        /// <summary>
        /// What the action writes to standard output, such as the addresses the phone opens.
        /// </summary>
        public static string Output(Action action)
        {
            TextWriter original = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(original);
            }

            return output.ToString();
        }
    }
}
