/*
 * Sets up the application: it registers the component license, loads the XAML and sets the main
 * page. It then fills public static first/last year limits for the Bangla, English and Hijri
 * calendars. Lower bounds are fixed constants, and upper bounds are ten years past today's date in
 * each calendar. App Center analytics, crash reporting and push are started in OnStart.
 */
namespace BanglaCalendar
{
    using BanglaCalendar.Models;
    using BanglaCalendar.Services;
    using BanglaCalendar.Views;
    using Microsoft.AppCenter;
    using Microsoft.AppCenter.Analytics;
    using Microsoft.AppCenter.Crashes;
    using Microsoft.AppCenter.Push;
    using Syncfusion.Licensing;
    using System;
    using System.Net;
    using Xamarin.Forms;

    public partial class App : Xamarin.Forms.Application
    {
        // Security Keys

        /// <summary>
        /// The app i d ios.
        /// </summary>
        public static readonly string APP_ID_IOS = "YOUR_ADMOB_IOS_APP_ID";

        /// <summary>
        /// The app i d android.
        /// </summary>
        public static readonly string APP_ID_ANDROID = "YOUR_ADMOB_ANDROID_APP_ID";

        // App Constants

        /// <summary>
        /// The icon left.
        /// </summary>
        public static readonly string IconLeft = WebUtility.HtmlDecode("&#xe802;");

        /// <summary>
        /// The icon right.
        /// </summary>
        public static readonly string IconRight = WebUtility.HtmlDecode("&#xe803;");

        /// <summary>
        /// The icon down.
        /// </summary>
        public static readonly string IconDown = WebUtility.HtmlDecode("&#xe800;");

        /// <summary>
        /// The syncfusion key.
        /// </summary>
        public static readonly string SyncfusionKey = "YOUR_SYNCFUSION_LICENSE_KEY";

        // Language Date Limits

        /// <summary>
        /// The first bangla year.
        /// </summary>
        public static int FirstBanglaYear;

        /// <summary>
        /// The last bangla year.
        /// </summary>
        public static int LastBanglaYear;

        /// <summary>
        /// The first english year.
        /// </summary>
        public static int FirstEnglishYear;

        /// <summary>
        /// The last english year.
        /// </summary>
        public static int LastEnglishYear;

        /// <summary>
        /// The first hijri year.
        /// </summary>
        public static int FirstHijriYear;

        /// <summary>
        /// The last hijri year.
        /// </summary>
        public static int LastHijriYear;

        /// <summary>
        /// Initializes a new instance of the <see cref="App"/> class.
        /// </summary>
        public App()
        {
            // Registered before InitializeComponent and before the page is built, so Syncfusion
            // controls created by the XAML or the page already find a license.
            SyncfusionLicenseProvider.RegisterLicense(SyncfusionKey);
            this.InitializeComponent();

            // The year limits are assigned only after this, so code running while MainPage is
            // constructed still sees them at their default of zero.
            this.MainPage = new MainPage();

            // Set Limits
            int NextYears = 10;
            // Read once so the three calendar limits all come from the same local instant.
            DateTime now = DateTime.Now;
            FirstEnglishYear = 1990; // By Static Defination
            // Upper bound is the current year plus NextYears, so a current year of 2030 gives
            // 2040.
            LastEnglishYear = now.Year + NextYears;

            BanglaDateConverter bdc = new BanglaDateConverter();
            // Only the Year of the converted date is used, to anchor the Bangla upper bound.
            var CurrentBanglaDate = bdc.ConvertDate(now.Day, now.Month, now.Year, ConversionType.ToBangla);
            FirstBanglaYear = 1396; // By Static Defination
            // Derived from the converted Bangla year rather than the Gregorian one, so a current
            // Bangla year of 1430 gives 1440.
            LastBanglaYear = CurrentBanglaDate.Year + NextYears;

            HijriDateConverter hdc = new HijriDateConverter();
            // As with the Bangla case, only the resulting Hijri year feeds the limit below.
            var CurrentHijriDate = hdc.GregToHijri(now.Day, now.Month, now.Year);
            FirstHijriYear = 1430; // By Static Defination
            LastHijriYear = CurrentHijriDate.Year + NextYears;
        }

        /// <summary>
        /// The on start.
        /// </summary>
        protected override void OnStart()
        {
            // The string holds semicolon-separated platform=value pairs, one per target platform,
            // and the listed types choose which App Center services start.
            AppCenter.Start("android=YOUR_APPCENTER_ANDROID_SECRET;" +
                  "uwp=YOUR_APPCENTER_UWP_SECRET;" +
                  "ios=YOUR_APPCENTER_IOS_SECRET",
                  typeof(Analytics), typeof(Crashes), typeof(Push));
        }

        /// <summary>
        /// The on sleep.
        /// </summary>
        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        /// <summary>
        /// The on resume.
        /// </summary>
        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
