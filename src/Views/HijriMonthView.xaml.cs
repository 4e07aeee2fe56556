/*
 * Shows one Hijri month as a seven-column, six-week grid in which each cell gives the Hijri day
 * and its Gregorian day, with a header naming the month and the Gregorian months and years it
 * spans. The constructor fills the month and year lists for a two-column picker, falls back to
 * today's Hijri date when Year or Month is unset, and calls RenderView, which rebuilds the header
 * and grid from Year and Month. Navigation buttons, swipes and the picker change Year and Month
 * and then call RenderView again. Each cell keeps a hidden Gregorian date label that Date_Tapped
 * reads to open a detail popup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BanglaCalendar.Models;
using BanglaCalendar.Services;
using Syncfusion.SfPicker.XForms;
using Syncfusion.XForms.PopupLayout;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BanglaCalendar.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HijriMonthView : ContentView
    {
        /// <summary>
        /// Registered with no property-changed callback, so setting Year from outside does not
        /// redraw the view; RenderView must be called afterwards. The default of 0 means unset and
        /// makes the constructor use today's Hijri year.
        /// </summary>
        public static readonly BindableProperty YearProperty = BindableProperty.Create(
            "Year",
            typeof(int),
            typeof(HijriMonthView),
            0);

        /// <summary>
        /// Month runs from 1 to 12 in the rest of this class; the default of 0 means unset, as with
        /// Year.
        /// </summary>
        public static readonly BindableProperty MonthProperty = BindableProperty.Create(
            "Month",
            typeof(int),
            typeof(HijriMonthView),
            0);

        public static readonly BindableProperty DisplayHeaderProperty = BindableProperty.Create(
            "DisplayHeader",
            typeof(bool),
            typeof(HijriMonthView),
            true);

        public static readonly BindableProperty DisplayHeaderTitleProperty = BindableProperty.Create(
            "DisplayHeaderTitle",
            typeof(bool),
            typeof(HijriMonthView),
            true);

        public static readonly BindableProperty DisplayHeaderSubtitleProperty = BindableProperty.Create(
            "DisplayHeaderSubtitle",
            typeof(bool),
            typeof(HijriMonthView),
            true);

        public static readonly BindableProperty DisplayHeaderNavigationProperty = BindableProperty.Create(
            "DisplayHeaderNavigation",
            typeof(bool),
            typeof(HijriMonthView),
            true);

        public int Year
        {
            get
            {
                return (int)GetValue(YearProperty);
            }

            set
            {
                SetValue(YearProperty, value);
            }
        }

        public int Month
        {
            get
            {
                return (int)GetValue(MonthProperty);
            }

            set
            {
                SetValue(MonthProperty, value);
            }
        }

        public bool DisplayHeader
        {
            get
            {
                return (bool)GetValue(DisplayHeaderProperty);
            }

            set
            {
                SetValue(DisplayHeaderProperty, value);
            }
        }

        public bool DisplayHeaderTitle
        {
            get
            {
                return (bool)GetValue(DisplayHeaderTitleProperty);
            }

            set
            {
                SetValue(DisplayHeaderTitleProperty, value);
            }
        }

        public bool DisplayHeaderSubtitle
        {
            get
            {
                return (bool)GetValue(DisplayHeaderSubtitleProperty);
            }

            set
            {
                SetValue(DisplayHeaderSubtitleProperty, value);
            }
        }

        public bool DisplayHeaderNavigation
        {
            get
            {
                return (bool)GetValue(DisplayHeaderNavigationProperty);
            }

            set
            {
                SetValue(DisplayHeaderNavigationProperty, value);
            }
        }

        /// <summary>
        /// Holds two inner collections, months first and years second, and the picker shows them as
        /// two columns in that order.
        /// </summary>
        public ObservableCollection<object> PickerList { get; set; }

        public ObservableCollection<string> PickerHeader { get; set; }

        /// <summary>
        /// Maps each displayed month name back to its month number so Picker_Submitted can turn the
        /// picker's chosen text into a number.
        /// </summary>
        public Dictionary<string, int> Months { get; set; }

        /// <summary>
        /// Maps each Bangla-digit year string back to its integer year, for the same lookup as
        /// Months.
        /// </summary>
        public Dictionary<string, int> Years { get; set; }

        public HijriMonthView()
        {
            ObservableCollection<object> months = new ObservableCollection<object>();
            ObservableCollection<object> years = new ObservableCollection<object>();

            Months = new Dictionary<string, int>();
            Years = new Dictionary<string, int>();

            // Dictionary.Add throws on a duplicate key, so the twelve full month names must all
            // differ.
            for (int i = 1; i <= 12; i++)
            {
                string monthName = Utility.GetHijriMonthName(i, MonthNameType.FullName);
                Months.Add(monthName, i);
                months.Add(monthName);
            }

            // Both ends are included, so the picker offers LastHijriYear - FirstHijriYear + 1
            // years, the same range RenderView uses to enable or disable the navigation buttons.
            for (int i = App.FirstHijriYear; i <= App.LastHijriYear; i++)
            {
                string yearName = Utility.ConvertNumberToBangla(i.ToString());
                Years.Add(yearName, i);
                years.Add(yearName);
            }

            PickerList = new ObservableCollection<object>();
            PickerList.Add(months);
            PickerList.Add(years);

            // The two header strings label the picker columns and follow the month-then-year order
            // of PickerList.
            PickerHeader = new ObservableCollection<string>();
            PickerHeader.Add("মাস");
            PickerHeader.Add("সাল");

            InitializeComponent();

            // Points bindings at the view itself, so a binding path such as "PickerList" resolves
            // to this object's properties.
            BindingContext = this;

            // Year and Month still hold their default of 0 when the view is first built, so this
            // usually sets them from the Hijri date of today's local date.
            if (Year == 0 || Month == 0)
            {
                HijriDateConverter converter = new HijriDateConverter();
                DateTime today = DateTime.Now;
                converter.GregToHijri(today.Day, today.Month, today.Year);

                Year = converter.HijriDate.Year;
                Month = converter.HijriDate.Month;
            }

            // On UWP the picker is moved out of pickerPlaceholder into placeholder at child index
            // 2, and ReAssignPicker then leaves it there.
            if (Device.RuntimePlatform == Device.UWP)
            {
                pickerPlaceholder.Children.Clear();
                placeholder.Children.Insert(2, picker);
            }

            RenderView();
        }

        /// <summary>
        /// Clears and rebuilds all header and grid children on each call, so calling it again after
        /// any change to Year or Month is enough to redraw the whole view.
        /// </summary>
        public void RenderView()
        {
            spinner.IsVisible = true;

            grdHeader.Children.Clear();

            if (DisplayHeaderTitle)
            {
                StackLayout header = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Center,
                    Spacing = 4,
                };

                Label labelTitle = new Label
                {
                    Text = Utility.GetHijriMonthName(Month, MonthNameType.FullName) + " " + Utility.ConvertNumberToBangla(Year.ToString()),
                    Style = Application.Current.Resources["calendarHeaderTitle"] as Style,
                };

                Label labelIcon = new Label
                {
                    Text = App.IconDown,
                    Style = Application.Current.Resources["iconLbl"] as Style,
                    TextColor = Color.FromHex("#990000"),
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Button)),
                    VerticalOptions = LayoutOptions.Center,
                };

                header.Children.Add(labelTitle);
                header.Children.Add(labelIcon);

                grdHeader.Children.Add(header);
            }

            // Previous is disabled only on month 1 of the first supported year, and Next only on
            // month 12 of the last supported year, so navigation never goes outside the years
            // offered in the picker.
            if (Month <= 1 && Year <= App.FirstHijriYear)
            {
                btnPrevious.IsEnabled = false;
            }
            else
            {
                btnPrevious.IsEnabled = true;
            }

            if (Month >= 12 && Year >= App.LastHijriYear)
            {
                btnNext.IsEnabled = false;
            }
            else
            {
                btnNext.IsEnabled = true;
            }

            grdMonthGrid.Children.Clear();

            // The header row starts at weekday number 2 and wraps after 7 back to 1, giving the
            // sequence 2, 3, 4, 5, 6, 7, 1 across columns 0 to 6. Row 0 holds these headers and
            // the date cells use rows 1 to 6.
            int dayOfWeek = 2;
            for (int i = 0; i < 7; i++)
            {
                StackLayout gridHeader = new StackLayout { Style = Application.Current.Resources["tableHeaderRow"] as Style };

                gridHeader.Children.Add(
                    new Label
                    {
                        Text = Utility.GetWeekdayName(dayOfWeek, WeekdayType.ShortName),
                        Style = Application.Current.Resources["tableHeaderText"] as Style,
                    });

                grdMonthGrid.Children.Add(gridHeader, i, 0);
                dayOfWeek++;
                if (dayOfWeek > 7)
                {
                    dayOfWeek = 1;
                }
            }

            HijriDateConverter hdc = new HijriDateConverter();
            // Converts day 1 of the shown Hijri month to its Gregorian date, which fixes where the
            // grid starts and the first month named in the subtitle.
            hdc.HijriToGreg(1, Month, Year);

            DateTime hijriFirstDate = new DateTime(hdc.GregDate.Year, hdc.GregDate.Month, hdc.GregDate.Day);

            int lastGregMonth = hijriFirstDate.Month;
            int lastGregYear = hijriFirstDate.Year;

            string lastGregYearSuffix = string.Empty;

            // When the first day falls mid-week, the converter is moved back to the Sunday that
            // starts that week, so the leading cells show the end of the previous Hijri month.
            DateTime firstDateOfWeek = hijriFirstDate.StartOfWeek(DayOfWeek.Sunday);
            List<DayOfWeek> weekends = new List<DayOfWeek>() { DayOfWeek.Friday, DayOfWeek.Saturday };

            if (hijriFirstDate.Date != firstDateOfWeek.Date)
            {
                hdc.GregToHijri(firstDateOfWeek.Day, firstDateOfWeek.Month, firstDateOfWeek.Year);
            }

            // Six rows of seven give 42 cells, enough for up to six leading days plus a 30-day
            // month. Cells after the month ends show the next month's days.
            for (int row = 1; row < 7; row++)
            {
                for (int col = 0; col < 7; col++)
                {
                    string calendarCellStyle = "tableCell";
                    string calendarCellTextStyle = "tableCellContentText";
                    string calendarCellFooterTextStyle = "tableCellFooterText";

                    // Cells outside the shown Hijri month get the inactive styles, with a separate
                    // weekend variant for Friday and Saturday. In-month cells check today's date
                    // first, so today keeps the active style even when it falls on a weekend.
                    if (hdc.HijriDate.Month != Month)
                    {
                        if (weekends.Any(i => i == hdc.DayOfWeek))
                        {
                            calendarCellStyle = "tableCellInactiveWeekend";
                        }
                        else
                        {
                            calendarCellStyle = "tableCellInactive";
                        }

                        calendarCellTextStyle = "tableCellContentTextInactive";
                        calendarCellFooterTextStyle = "tableCellFooterTextInactive";
                    }
                    else
                    {
                        if (hdc.GregDate.Day == DateTime.Now.Day && hdc.GregDate.Month == DateTime.Now.Month && hdc.GregDate.Year == DateTime.Now.Year)
                        {
                            calendarCellStyle = "tableCellActive";
                            calendarCellTextStyle = "tableCellContentTextActive";
                            calendarCellFooterTextStyle = "tableCellFooterTextActive";
                        }
                        else
                        {
                            if (weekends.Any(i => i == hdc.DayOfWeek))
                            {
                                calendarCellStyle = "tableCellWeekend";
                                calendarCellTextStyle = "tableCellContentTextWeekend";
                                calendarCellFooterTextStyle = "tableCellFooterTextWeekend";
                            }
                        }
                    }

                    // The footer shows the Gregorian day number, except on the first of a
                    // Gregorian month, where it shows the month's short name followed by " 1" so
                    // each Gregorian month change is marked in the grid.
                    string footerText = hdc.GregDate.Day.ToString();
                    if (hdc.GregDate.Day == 1)
                    {
                        footerText = Utility.GetEnglishMonthName(hdc.GregDate.Month, abbreviated: false, MonthNameType.ShortName) + " 1";
                    }

                    StackLayout cell = new StackLayout() { Style = Application.Current.Resources[calendarCellStyle] as Style };
                    StackLayout cellContent = new StackLayout() { Style = Application.Current.Resources["tableCellContent"] as Style };
                    StackLayout cellFooter = new StackLayout() { Style = Application.Current.Resources["tableCellFooter"] as Style };

                    cell.Children.Add(cellContent);
                    cell.Children.Add(cellFooter);

                    Label labelDate = new Label
                    {
                        IsVisible = false,
                        Text = hdc.GregDate.Day.ToString() + "-" + hdc.GregDate.Month.ToString() + "-" + hdc.GregDate.Year.ToString(),
                    };

                    // The hidden label must stay at child index 0, because Date_Tapped reads
                    // Children[0] and splits its "day-month-year" text on '-'.
                    cell.Children.Insert(0, labelDate);

                    var tapGestureRecognizer = new TapGestureRecognizer();
                    tapGestureRecognizer.Tapped += Date_Tapped;
                    cell.GestureRecognizers.Add(tapGestureRecognizer);

                    cellContent.Children.Add(
                        new Label
                        {
                            Text = Utility.ConvertNumberToBangla(hdc.HijriDate.Day.ToString()),
                            Style = Application.Current.Resources[calendarCellTextStyle] as Style,
                        });

                    cellFooter.Children.Add(
                        new Label
                        {
                            Text = footerText,
                            Style = Application.Current.Resources[calendarCellFooterTextStyle] as Style,
                        });

                    grdMonthGrid.Children.Add(cell, col, row);

                    // After moving to the next day, the Gregorian month and year are recorded only
                    // while the Hijri date is still in the shown month, so the loop ends holding
                    // the Gregorian month and year of the month's last day.
                    hdc.NextDay();

                    if (hdc.HijriDate.Month == Month && hdc.HijriDate.Year == Year)
                    {
                        lastGregMonth = hdc.GregDate.Month;
                        lastGregYear = hdc.GregDate.Year;
                    }
                }
            }

            // Only a month that crosses into a new Gregorian year gets a suffix, made of the last
            // two digits of a four-digit year, which is appended to the subtitle after a '-'.
            if (lastGregYear > hijriFirstDate.Year)
            {
                lastGregYearSuffix = lastGregYear.ToString().Substring(2);
            }

            if (DisplayHeaderSubtitle)
            {
                // The subtitle names the first Gregorian month and, when the Hijri month ends in a
                // different Gregorian month, adds '-' and that month's name, followed by the
                // starting Gregorian year.
                Label labelSubTitle = new Label
                {
                    Text = Utility.GetEnglishMonthName(hijriFirstDate.Month, abbreviated: false, MonthNameType.ShortName) + (lastGregMonth != hijriFirstDate.Month ? "-" + Utility.GetEnglishMonthName(lastGregMonth, abbreviated: false, MonthNameType.ShortName) : string.Empty) + " " + hijriFirstDate.Year.ToString(),
                    Style = Application.Current.Resources["calendarHeaderSubtitle"] as Style,
                };

                if (!string.IsNullOrEmpty(lastGregYearSuffix))
                {
                    labelSubTitle.Text = labelSubTitle.Text + "-" + lastGregYearSuffix;
                }

                grdHeader.Children.Add(labelSubTitle);
            }

            spinner.IsVisible = false;

            // Keeps the picker's selection matched to the month now shown, so the picker opens on
            // the current month.
            SetPickerSelectedItem();
        }

        public void SetPickerSelectedItem()
        {
            // Builds the same month-name and Bangla-year strings the constructor put into the
            // picker columns and the Months and Years keys, in the same month-then-year order.
            ObservableCollection<object> choice = new ObservableCollection<object> { Utility.GetHijriMonthName(Month, MonthNameType.FullName), Utility.ConvertNumberToBangla(Year.ToString()) };
            picker.SelectedItem = choice;
        }

        /// <summary>
        /// Moves forward one month and moves from month 12 to month 1 of the next year. It does not
        /// check the last supported year; callers rely on btnNext being disabled there.
        /// </summary>
        private void ToNextMonth()
        {
            if (Month < 12)
            {
                Month += 1;
            }
            else if (Month == 12)
            {
                Month = 1;
                Year += 1;
            }

            RenderView();
        }

        /// <summary>
        /// Moves back one month and moves from month 1 to month 12 of the previous year, with the
        /// lower year limit left to btnPrevious's enabled state.
        /// </summary>
        private void ToPreviousMonth()
        {
            if (Month > 1)
            {
                Month -= 1;
            }
            else if (Month == 1)
            {
                Month = 12;
                Year -= 1;
            }

            RenderView();
        }

        private void Next_Clicked(object sender, EventArgs e)
        {
            ToNextMonth();
        }

        private void Previous_Clicked(object sender, EventArgs e)
        {
            ToPreviousMonth();
        }

        private void Calendar_Swiped(object sender, SwipedEventArgs e)
        {
            // A swipe stops at the year limits, as the buttons that RenderView disables there.
            if (e.Direction == SwipeDirection.Left && btnNext.IsEnabled)
            {
                ToNextMonth();
            }
            else if (e.Direction == SwipeDirection.Right && btnPrevious.IsEnabled)
            {
                ToPreviousMonth();
            }
        }

        /// <summary>
        /// On Android the picker's ItemsSource is bound to PickerList again before opening. The
        /// selection is then set and the picker is placed in its placeholder before the placeholder
        /// is shown and the picker opened.
        /// </summary>
        private void Header_Tapped(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                picker.SetBinding(SfPicker.ItemsSourceProperty, "PickerList");
            }

            SetPickerSelectedItem();

            ReAssignPicker();

            pickerPlaceholder.IsVisible = true;
            picker.IsOpen = true;
        }

        /// <summary>
        /// Opens a fresh popup on each tap, without header or footer, showing a DateDetailView for
        /// the tapped cell's Gregorian date.
        /// </summary>
        private void Date_Tapped(object sender, EventArgs e)
        {
            SfPopupLayout popup = new SfPopupLayout();
            popup.PopupView.ShowHeader = false;
            popup.PopupView.ShowFooter = false;

            string[] date = ((sender as StackLayout).Children[0] as Label).Text.Split('-');
            // The label text is built as day-month-year, so the three parts are passed to
            // CustomDate in that order.
            CustomDate eDate = new CustomDate(Convert.ToInt32(date[0]), Convert.ToInt32(date[1]), Convert.ToInt32(date[2]));

            DataTemplate contentTemplate = new DataTemplate(() => new DateDetailView
            {
                EnglishDate = eDate,
            });

            popup.PopupView.ContentTemplate = contentTemplate;

            popup.Show(false);
        }

        private void Picker_Cancelled(object sender, EventArgs e)
        {
            picker.IsOpen = false;
        }

        /// <summary>
        /// Turns the two chosen strings back into numbers through the Months and Years
        /// dictionaries; the dictionary indexer throws if a string is not among the keys. The view
        /// redraws only when the choice differs from the month shown.
        /// </summary>
        private void Picker_Submitted(object sender, EventArgs e)
        {
            ObservableCollection<object> choice = (ObservableCollection<object>)picker.SelectedItem;
            int monthToNavigate = Months[choice[0].ToString()];
            int yearToNavigate = Years[choice[1].ToString()];

            if (yearToNavigate != Year || monthToNavigate != Month)
            {
                Month = monthToNavigate;
                Year = yearToNavigate;
                RenderView();
            }

            picker.IsOpen = false;
        }

        /// <summary>
        /// Hides the placeholder that Header_Tapped made visible, whether the picker was closed by
        /// Submit, Cancel or otherwise.
        /// </summary>
        private void Picker_Closed(object sender, EventArgs e)
        {
            pickerPlaceholder.IsVisible = false;
        }

        /// <summary>
        /// While the picker is open, a new size makes ReAssignPicker remove the picker from its
        /// placeholder and add it back before base layout runs.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            if (picker.IsOpen)
            {
                ReAssignPicker();
            }

            base.OnSizeAllocated(width, height);
        }

        /// <summary>
        /// Skipped on UWP, where the constructor has already moved the picker into placeholder.
        /// Elsewhere, clearing the placeholder before adding the picker leaves it as the
        /// placeholder's only child.
        /// </summary>
        private void ReAssignPicker()
        {
            if (Device.RuntimePlatform != Device.UWP)
            {
                pickerPlaceholder.Children.Clear();
                pickerPlaceholder.Children.Add(picker);
            }
        }
    }
}
