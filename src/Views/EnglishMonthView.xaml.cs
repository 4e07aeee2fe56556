/*
 * Draws one Gregorian month as a grid of day cells, each showing the Gregorian day in Bangla
 * digits with the matching Bangla date beneath it. Year and Month hold the shown month; the
 * constructor sets them to today's month when unset, and the buttons, swipes and month/year picker
 * change them and then call RenderView. RenderView rebuilds the header, the navigation buttons and
 * every cell from scratch, walking a BanglaDateConverter one day at a time. Each cell keeps its
 * Gregorian date in a hidden label, which Date_Tapped reads to open a detail popup. The picker is
 * moved between placeholders, and how depends on the platform.
 */
using BanglaCalendar.Models;
using BanglaCalendar.Services;
using Syncfusion.XForms.PopupLayout;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BanglaCalendar.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnglishMonthView : ContentView
    {
        /// <summary>
        /// Year and Month use two-way binding with a default of 0, which the constructor reads as
        /// "not set". Neither property has a change callback, so setting one only redraws the grid
        /// when the caller also calls RenderView.
        /// </summary>
        public static readonly BindableProperty YearProperty = BindableProperty.Create(
            propertyName: nameof(Year), returnType: typeof(int),
            declaringType: typeof(BanglaMonthView), defaultValue: default(int), defaultBindingMode: BindingMode.TwoWay
        );
        public static readonly BindableProperty MonthProperty = BindableProperty.Create(
            propertyName: nameof(Month), returnType: typeof(int),
            declaringType: typeof(BanglaMonthView), defaultValue: default(int), defaultBindingMode: BindingMode.TwoWay
        );
        /// <summary>
        /// Of the display flags, RenderView reads only DisplayHeaderTitle and DisplayHeaderSubtitle
        /// when it rebuilds the header.
        /// </summary>
        public static readonly BindableProperty DisplayHeaderProperty = BindableProperty.Create(
            propertyName: nameof(DisplayHeader), returnType: typeof(bool),
            declaringType: typeof(BanglaMonthView), defaultValue: true, defaultBindingMode: BindingMode.TwoWay
        );
        public static readonly BindableProperty DisplayHeaderTitleProperty = BindableProperty.Create(
            propertyName: nameof(DisplayHeaderTitle), returnType: typeof(bool),
            declaringType: typeof(BanglaMonthView), defaultValue: true, defaultBindingMode: BindingMode.TwoWay
        );
        public static readonly BindableProperty DisplayHeaderSubtitleProperty = BindableProperty.Create(
            propertyName: nameof(DisplayHeaderSubtitle), returnType: typeof(bool),
            declaringType: typeof(BanglaMonthView), defaultValue: true, defaultBindingMode: BindingMode.TwoWay
        );
        public static readonly BindableProperty DisplayHeaderNavigationProperty = BindableProperty.Create(
            propertyName: nameof(DisplayHeaderNavigation), returnType: typeof(bool),
            declaringType: typeof(BanglaMonthView),
            defaultValue: true, defaultBindingMode: BindingMode.TwoWay);

        public int Year
        {
            get => (int)GetValue(YearProperty);
            set => SetValue(YearProperty, value);
        }
        public int Month
        {
            get => (int)GetValue(MonthProperty);
            set => SetValue(MonthProperty, value);
        }
        public bool DisplayHeader
        {
            get => (bool)GetValue(DisplayHeaderProperty);
            set => SetValue(DisplayHeaderProperty, value);
        }
        public bool DisplayHeaderTitle
        {
            get => (bool)GetValue(DisplayHeaderTitleProperty);
            set => SetValue(DisplayHeaderTitleProperty, value);
        }
        public bool DisplayHeaderSubtitle
        {
            get => (bool)GetValue(DisplayHeaderSubtitleProperty);
            set => SetValue(DisplayHeaderSubtitleProperty, value);
        }
        public bool DisplayHeaderNavigation
        {
            get => (bool)GetValue(DisplayHeaderNavigationProperty);
            set => SetValue(DisplayHeaderNavigationProperty, value);
        }

        /// <summary>
        /// PickerList holds two picker columns, month names and then year strings. PickerHeader
        /// holds their headings in the same order.
        /// </summary>
        public ObservableCollection<object> PickerList { get; set; }

        public ObservableCollection<string> PickerHeader { get; set; }

        /// <summary>
        /// Months maps each full English month name to 1–12, and Years maps each Bangla-digit year
        /// string to its number. Picker_Submitted uses both to turn the picker's string selection
        /// back into numbers.
        /// </summary>
        public Dictionary<string, int> Months { get; set; }

        public Dictionary<string, int> Years { get; set; }


        public EnglishMonthView()
        {
            ObservableCollection<object> pEnMonth = new ObservableCollection<object>();
            ObservableCollection<object> pEnYear = new ObservableCollection<object>();
            Months = new Dictionary<string, int>();
            Years = new Dictionary<string, int>();
            for (int i = 1; i <= 12; i++)
            {
                string nm = Utility.GetEnglishMonthName(i, MonthNameType.FullName);
                Months.Add(nm, i);
                pEnMonth.Add(nm);
            }
            // The years run from App.FirstEnglishYear to App.LastEnglishYear inclusive. They are
            // written with the same ConvertNumberToBangla call as SetPickerSelectedItem, so the
            // picker's strings match these keys exactly.
            for (int i = App.FirstEnglishYear; i <= App.LastEnglishYear; i++)
            {
                string nm = Utility.ConvertNumberToBangla(i.ToString());
                Years.Add(nm, i);
                pEnYear.Add(nm);
            }
            // These collections are filled before BindingContext is set. The PickerList and
            // PickerHeader properties raise no change notification, so they must hold their values
            // when the bindings first read them.
            PickerList = new ObservableCollection<object>();
            PickerList.Add(pEnMonth);
            PickerList.Add(pEnYear);

            PickerHeader = new ObservableCollection<string>();
            PickerHeader.Add("মাস");
            PickerHeader.Add("সাল");
            // InitializeComponent creates the named elements (spinner, picker, the grids) that the
            // rest of the constructor and RenderView use, so it must run before them.
            InitializeComponent();
            BindingContext = this;
            // A 0 in either property means no value was bound or set, so the view falls back to
            // the converter's English date for today.
            if (Year == 0 || Month == 0)
            {
                BanglaDateConverter converter = new BanglaDateConverter();
                DateTime today = DateTime.Now;
                converter.ConvertDate(today.Day, today.Month, today.Year, ConversionType.ToBangla);
                Year = converter.EnglishDate.Year;
                Month = converter.EnglishDate.Month;
            }

            // On UWP the picker is taken out of pickerPlaceholder and inserted into placeholder at
            // index 2. ReAssignPicker skips UWP, so the picker stays there.
            if (Device.RuntimePlatform == Device.UWP)
            {
                pickerPlaceholder.Children.Clear();
                placeholder.Children.Insert(2, picker);
            }

            RenderView();
        }

        /// <summary>
        /// Rebuilds all the content from the current Year and Month. It clears grdHeader and
        /// grdMonthGrid first, so repeated calls never stack old cells. It ends by syncing the
        /// picker selection.
        /// </summary>
        public void RenderView()
        {
            spinner.IsVisible = true;
            grdHeader.Children.Clear();
            if (DisplayHeaderTitle)
            {
                var headerTitleSt = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Center, Spacing = 4 };

                var headerTitleLabel = new Label { Text = $"{Utility.GetEnglishMonthName(Month, MonthNameType.FullName)} {Utility.ConvertNumberToBangla(Year.ToString())}", Style = Application.Current.Resources["calendarHeaderTitle"] as Style };
                var headerTitleArrowLabel = new Label
                {
                    Text = App.IconDown,
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Button)),
                    Style = Application.Current.Resources["iconLbl"] as Style,
                    TextColor = Color.FromHex("#990000"),
                    VerticalOptions = LayoutOptions.Center
                };
                headerTitleSt.Children.Add(headerTitleLabel);
                headerTitleSt.Children.Add(headerTitleArrowLabel);
                grdHeader.Children.Add(headerTitleSt);
            }

            // Previous is disabled at or before January of the first year. For example, Month 1
            // with Year equal to App.FirstEnglishYear disables it, while Month 2 of that year
            // enables it. Next mirrors this at December of the last year.
            if (Month <= 1 && Year <= App.FirstEnglishYear)
            {
                btnPrevious.IsEnabled = false;
            }
            else
            {
                btnPrevious.IsEnabled = true;
            }

            if (Month >= 12 && Year >= App.LastEnglishYear)
            {
                btnNext.IsEnabled = false;
            }
            else
            {
                btnNext.IsEnabled = true;
            }

            grdMonthGrid.Children.Clear();

            // Row 0 holds the weekday headings. The weekday number starts at 2, counts up and
            // wraps from 7 back to 1, so the seven labels are weekdays 2, 3, 4, 5, 6, 7 and 1.
            int dOfW = 2;
            for (int i = 0; i < 7; i++)
            {
                var txtCell = new StackLayout() { Style = Application.Current.Resources["tableHeaderRow"] as Style };
                txtCell.Children.Add(new Label { Text = Utility.GetWeekdayName(dOfW, WeekdayType.ShortName), Style = Application.Current.Resources["tableHeaderText"] as Style });
                grdMonthGrid.Children.Add(txtCell, i, 0);
                dOfW++;
                if (dOfW > 7)
                {
                    dOfW = 1;
                }
            }


            // The converter starts on the 1st of the Gregorian month. startDate keeps that day's
            // Bangla date, which gives the subtitle its first Bangla month and its year.
            BanglaDateConverter converter = new BanglaDateConverter();
            converter.ConvertDate(1, Month, Year, ConversionType.ToBangla);
            CustomDate startDate = new CustomDate(converter.BanglaDate.Day, converter.BanglaDate.Month, converter.BanglaDate.Year);

            int headerMonth = startDate.Month;
            int headerYear = startDate.Year;
            string headerMonthYearSfx = "";

            // activeDate is the 1st of the month. firstSunday is the week start that StartOfWeek
            // returns for it, and the grid begins there.
            DateTime activeDate = new DateTime(converter.EnglishDate.Year, converter.EnglishDate.Month, converter.EnglishDate.Day);
            DateTime firstSunday = activeDate.StartOfWeek(DayOfWeek.Sunday);

            // Friday and Saturday cells get the weekend styles.
            List<DayOfWeek> weekend = new List<DayOfWeek>() { DayOfWeek.Friday, DayOfWeek.Saturday };

            // The converter is moved back only when the month does not begin on the week start.
            // Otherwise it already points at the 1st.
            if (activeDate.Date != firstSunday.Date)
            {
                converter.ConvertDate(firstSunday.Day, firstSunday.Month, firstSunday.Year, ConversionType.ToBangla);
            }
            // Rows 1 to 6 give 42 cells, enough for any month. For example, a 31-day month whose
            // 1st falls on the last column fills part of a sixth row. Days from the next or
            // previous month fill the rest.
            for (int i = 1; i < 7; i++)
            {
                for (int j = 0; j < 7; j++)
                {
                    string cellStyleKey = "tableCell";
                    string cellContentStyleKey = "tableCellContentText";
                    string cellFooterStyleKey = "tableCellFooterText";

                    // Days outside the shown month get the inactive styles. The weekend
                    // distinction applies only to the cell container's style.
                    if (converter.EnglishDate.Month != Month)
                    {
                        if (weekend.Any(day => day == converter.DayOfWeek))
                        {
                            cellStyleKey = "tableCellInactiveWeekend";
                        }
                        else
                        {
                            cellStyleKey = "tableCellInactive";
                        }
                        cellContentStyleKey = "tableCellContentTextInactive";
                        cellFooterStyleKey = "tableCellFooterTextInactive";
                    }
                    else
                    {
                        // Today's highlight takes precedence over the weekend style.
                        if (converter.EnglishDate.Day == DateTime.Now.Day && converter.EnglishDate.Month == DateTime.Now.Month && converter.EnglishDate.Year == DateTime.Now.Year)
                        {
                            cellStyleKey = "tableCellActive";
                            cellContentStyleKey = "tableCellContentTextActive";
                            cellFooterStyleKey = "tableCellFooterTextActive";
                        }
                        else if (weekend.Any(day => day == converter.DayOfWeek))
                        {
                            cellStyleKey = "tableCellWeekend";
                            cellContentStyleKey = "tableCellContentTextWeekend";
                            cellFooterStyleKey = "tableCellFooterTextWeekend";
                        }
                    }

                    string bangladate = Utility.ConvertNumberToBangla(converter.BanglaDate.Day.ToString());
                    // On the first day of a Bangla month, the footer shows the short month name
                    // after the digit one instead of a bare day number.
                    if (converter.BanglaDate.Day == 1)
                    {
                        bangladate = $"১ {Utility.GetBanglaMonthName(converter.BanglaDate.Month, true, MonthNameType.ShortName)}";
                    }
                    var dayItem = new StackLayout() { Style = Application.Current.Resources[cellStyleKey] as Style };
                    var dayItemContent = new StackLayout() { Style = Application.Current.Resources["tableCellContent"] as Style };
                    var dayItemFooter = new StackLayout() { Style = Application.Current.Resources["tableCellFooter"] as Style };
                    dayItem.Children.Add(dayItemContent);
                    dayItem.Children.Add(dayItemFooter);

                    // Date_Tapped reads this hidden label as Children[0] and splits it on '-' into
                    // day, month and year. It must stay at index 0 and keep this format.
                    var engDateLabel = new Label { IsVisible = false, Text = $"{converter.EnglishDate.Day.ToString()}-{converter.EnglishDate.Month.ToString()}-{converter.EnglishDate.Year.ToString()}" };
                    dayItem.Children.Insert(0, engDateLabel);

                    // Every rebuild creates new cells, each with its own tap recognizer wired to
                    // Date_Tapped.
                    var dateTap = new TapGestureRecognizer();
                    dateTap.Tapped += Date_Tapped;
                    dayItem.GestureRecognizers.Add(dateTap);



                    dayItemContent.Children.Add(new Label { Text = Utility.ConvertNumberToBangla(converter.EnglishDate.Day.ToString()), Style = Application.Current.Resources[cellContentStyleKey] as Style });
                    dayItemFooter.Children.Add(new Label { Text = bangladate, Style = Application.Current.Resources[cellFooterStyleKey] as Style });


                    grdMonthGrid.Children.Add(dayItem, j, i);

                    // NextDay advances the converter. Because the check below runs after the
                    // advance, headerMonth and headerYear end as the Bangla month and year of the
                    // Gregorian month's last day, while startDate covers its first day.
                    converter.NextDay();

                    if (converter.EnglishDate.Month == Month && converter.EnglishDate.Year == Year)
                    {
                        headerMonth = converter.BanglaDate.Month;
                        headerYear = converter.BanglaDate.Year;
                    }
                }
            }
            // The Bangla year has moved on within this month, so its last two digits become a
            // suffix in Bangla digits. For example, 1428 gives "২৮", and the subtitle ends "১৪২৭-২৮".
            if (headerYear > startDate.Year)
            {
                headerMonthYearSfx = Utility.ConvertNumberToBangla(headerYear.ToString().Substring(2));
            }

            if (DisplayHeaderSubtitle)
            {
                // The subtitle is the starting Bangla month, then "-" and the ending month if they
                // differ, then the starting Bangla year. The two-digit year suffix is added after
                // that when the Bangla year changes.
                var headerMonthLabel = new Label
                {
                    Text = $"{Utility.GetBanglaMonthName(startDate.Month, MonthNameType.FullName)}{(headerMonth != startDate.Month ? $"-{Utility.GetBanglaMonthName(headerMonth, MonthNameType.FullName)}" : "")} {Utility.ConvertNumberToBangla(startDate.Year.ToString())}",
                    Style = Application.Current.Resources["calendarHeaderSubtitle"] as Style
                };
                if (!String.IsNullOrEmpty(headerMonthYearSfx))
                {
                    headerMonthLabel.Text += $"-{headerMonthYearSfx}";
                }

                grdHeader.Children.Add(headerMonthLabel);
            }
            spinner.IsVisible = false;

            // The picker selection is synced so that opening the picker shows the month now on
            // screen.
            SetPickerSelectedItem();
        }

        /// <summary>
        /// The selection is built with the same name and digit conversions used as the keys of
        /// Months and Years, so the picker can match its column items.
        /// </summary>
        public void SetPickerSelectedItem()
        {
            ObservableCollection<object> pSelected = new ObservableCollection<object>(){
               Utility.GetEnglishMonthName(Month, MonthNameType.FullName),
               Utility.ConvertNumberToBangla(Year.ToString()),
            };
            picker.SelectedItem = pSelected;
        }

        /// <summary>
        /// Wraps December to January of the next year. It does not check the year limits itself.
        /// The callers stay in range because RenderView disables btnNext at the end, and the swipe
        /// handler checks IsEnabled.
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
        /// Wraps January to December of the previous year. Range checks are left to btnPrevious's
        /// enabled state, as with ToNextMonth.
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
        /// On Android the ItemsSource binding to PickerList is set again on each open. The
        /// selection is synced and the picker re-parented before the placeholder is shown and the
        /// picker opened.
        /// </summary>
        private void Header_Tapped(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                picker.SetBinding(Syncfusion.SfPicker.XForms.SfPicker.ItemsSourceProperty, "PickerList");
            }
            SetPickerSelectedItem();
            ReAssignPicker();
            pickerPlaceholder.IsVisible = true;
            picker.IsOpen = true;
        }

        /// <summary>
        /// The sender is the tapped cell's StackLayout. The date parsed from its hidden label is
        /// passed to CustomDate as day, month, year, the same order RenderView uses. Each tap
        /// builds a new popup whose template creates a DateDetailView for that date.
        /// </summary>
        private void Date_Tapped(object sender, EventArgs e)
        {
            var cell = sender as StackLayout;
            var popup = new SfPopupLayout();
            popup.PopupView.ShowHeader = false;
            popup.PopupView.ShowFooter = false;
            var eDateText = (cell.Children[0] as Label).Text.Split('-');
            CustomDate eDate = new CustomDate(Convert.ToInt32(eDateText[0]), Convert.ToInt32(eDateText[1]), Convert.ToInt32(eDateText[2]));
            DataTemplate contentTemplate = new DataTemplate(() =>
            {
                return new DateDetailView
                {
                    EnglishDate = eDate
                };
            });
            popup.PopupView.ContentTemplate = contentTemplate;
            popup.Show(false);
        }

        private void Picker_Cancelled(object sender, EventArgs e)
        {
            picker.IsOpen = false;
        }

        /// <summary>
        /// The selected item holds the month name and then the Bangla-digit year, looked up through
        /// Months and Years. The view re-renders only when the month or year actually changed, but
        /// the picker closes either way.
        /// </summary>
        private void Picker_Submitted(object sender, EventArgs e)
        {
            var selected = (ObservableCollection<object>)picker.SelectedItem;
            int month = Months[selected[0].ToString()];
            int year = Years[selected[1].ToString()];
            if (year != Year || month != Month)
            {
                Month = month;
                Year = year;
                RenderView();
            }
            picker.IsOpen = false;
        }

        /// <summary>
        /// Hides the placeholder that Header_Tapped made visible.
        /// </summary>
        private void Picker_Closed(object sender, EventArgs e)
        {
            pickerPlaceholder.IsVisible = false;
        }

        /// <summary>
        /// While the picker is open, it is re-parented before the base layout runs so that it lays
        /// out again at the new size.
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
        /// Except on UWP, the picker is cleared out of pickerPlaceholder and added back as its only
        /// child. On UWP it stays where the constructor placed it.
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
