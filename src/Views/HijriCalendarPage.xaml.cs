using BanglaCalendar.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BanglaCalendar.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HijriCalendarPage : ContentPage
    {
        /// <summary>
        /// Set by the caller before this page is shown; it only takes effect on the next
        /// OnAppearing and is then cleared, so other appearances keep the month the user was
        /// viewing.
        /// </summary>
        public bool ResetView;

        public HijriCalendarPage()
        {
            InitializeComponent();
            BindingContext = this;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (ResetView)
            {
                /* Retain current HijriMonth and Year when user goes back */
                HijriDateConverter hc = new HijriDateConverter();
                // Reads DateTime.Now once, so day, month and year come from the same date.
                DateTime today = DateTime.Now;
                hc.GregToHijri(today.Day, today.Month, today.Year);
                monthView.Month = hc.HijriDate.Month;
                monthView.Year = hc.HijriDate.Year;
                // Setting Month and Year alone does not redraw; the view is rebuilt here after
                // both are assigned.
                monthView.RenderView();
            }
            ResetView = false;
        }

    }
}
