/*
 * Converts today's Gregorian date to the Bangla calendar and redraws monthView at that month and
 * year whenever the page appears with ResetView set.
 */
using BanglaCalendar.Services;
using BanglaCalendar.Models;
using System;
using Xamarin.Forms;

using Xamarin.Forms.Xaml;

namespace BanglaCalendar.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BanglaCalendarPage : ContentPage
    {
        public bool ResetView = false;
        public BanglaCalendarPage()
        {
            InitializeComponent();
            this.BindingContext = this;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            /*Redraw with current date when a reset is requested*/
            if (ResetView)
            {
                var dateConverter = new BanglaDateConverter();
                DateTime today = DateTime.Now;
                // The result is read back from BanglaDate rather than returned.
                dateConverter.ConvertDate(today.Day, today.Month, today.Year, ConversionType.ToBangla);

                monthView.Month = dateConverter.BanglaDate.Month;
                monthView.Year = dateConverter.BanglaDate.Year;
                monthView.RenderView();
            }

            // Clearing the flag makes a reset apply once; later appearances keep the month already
            // shown.
            ResetView = false;

        }
    }
}
