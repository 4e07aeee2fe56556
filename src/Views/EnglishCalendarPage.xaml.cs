/*
 * Code-behind for a content page that, when ResetView is true as it appears, moves monthView back
 * to today's month and year, redraws it and clears the flag.
 */
using System;
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Push;        

namespace BanglaCalendar.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnglishCalendarPage : ContentPage
    {
        /// <summary>
        /// OnAppearing clears this each time, so a reset applies only on the next appearance after
        /// it is set.
        /// </summary>
        public Boolean ResetView = false;

        public EnglishCalendarPage ()
        {
            InitializeComponent ();
            this.BindingContext = this;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (ResetView)
            {
                DateTime today = DateTime.Now;
                monthView.Month = today.Month;
                monthView.Year = today.Year;
                // Month and Year are set first so the redraw uses today's values.
                monthView.RenderView();
            }
            ResetView = false;
        }
    }
}
