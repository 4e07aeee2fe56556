using BanglaCalendar.Models;
using BanglaCalendar.Services;
using Syncfusion.SfPicker.XForms;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BanglaCalendar.Views
{
    /// <summary>
    /// Renders as bangla yearly calendar in month view.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BanglaMonthView : ContentView
    {
        /// <summary>
        /// None of these properties has a change callback. Setting Year or Month does not redraw
        /// the grid; RenderView has to be called afterwards.
        /// </summary>
        public static readonly BindableProperty YearProperty = BindableProperty.Create(nameof(Year), typeof(int), typeof(BanglaMonthView), 0, BindingMode.OneWay);

        public static readonly BindableProperty MonthProperty = BindableProperty.Create(nameof(Month), typeof(int), typeof(BanglaMonthView), 0, BindingMode.OneWay);

        public static readonly BindableProperty DisplayHeaderProperty = BindableProperty.Create(nameof(DisplayHeader), typeof(bool), typeof(BanglaMonthView), true, BindingMode.OneWay);

        public static readonly BindableProperty DisplayHeaderTitleProperty = BindableProperty.Create(nameof(DisplayHeaderTitle), typeof(bool), typeof(BanglaMonthView), true, BindingMode.OneWay);

        public static readonly BindableProperty DisplayHeaderSubtitleProperty = BindableProperty.Create(nameof(DisplayHeaderSubtitle), typeof(bool), typeof(BanglaMonthView), true, BindingMode.OneWay);

        public static readonly BindableProperty DisplayHeaderNavigationProperty = BindableProperty.Create(nameof(DisplayHeaderNavigation), typeof(bool), typeof(BanglaMonthView), true, BindingMode.OneWay);

        /// <summary>
        /// This year for calendar view.
        /// This is a bindable property.
        /// </summary>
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


        /// <summary>
        /// This month for calendar view.
        /// This is a bindable property.
        /// </summary>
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

        /// <summary>
        /// This flag is used to indicate display header or not.
        /// Default value is true.
        /// This is a bindable property.
        /// </summary>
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

        /// <summary>
        /// This flag is used to indicate display header title of the date application or not.
        /// Default value is true.
        /// This is a bindable property.
        /// </summary>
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

        /// <summary>
        /// This flag is used to indicate display header subtitle of the date application or not.
        /// Default value is true.
        /// This is a bindable property.
        /// </summary>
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

        /// <summary>
        /// This flag is used to indicate display navigation icons or not.
        /// Default value is true.
        /// This is a bindable property.
        /// </summary>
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
        /// Gets or sets the pciker data source.
        /// </summary>
        /// <value>The picker list.</value>
        public ObservableCollection<object> PickerList { get; set; }

        /// <summary>
        /// Gets or sets the pciker header.
        /// </summary>
        /// <value>The picker header.</value>
        public ObservableCollection<string> PickerHeader { get; set; }

        /// <summary>
        /// Gets or sets the list of month.
        /// </summary>
        /// <value>The months.</value>
        public Dictionary<string, int> Months { get; set; }

        /// <summary>
        /// Gets or sets the list om year.
        /// </summary>
        /// <value>The years.</value>
        public Dictionary<string, int> Years { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:BanglaCalendar.Views.BanglaMonthView"/> class.
        /// </summary>
        public BanglaMonthView()
        {
            // PickerList and PickerHeader are plain properties without change notification. They
            // are filled before InitializeComponent and BindingContext so the picker bindings see
            // complete collections.
            ObservableCollection<object> banglaMonths = new ObservableCollection<object>();
            ObservableCollection<object> banglaYears = new ObservableCollection<object>();
            Months = new Dictionary<string, int>();
            Years = new Dictionary<string, int>();

            for (int i = 1; i <= 12; i++)
            {
                string monthName = Utility.GetBanglaMonthName(i, MonthNameType.FullName);
                // Months and Years are keyed by the same display strings the picker shows.
                // Picker_Submitted maps a selection back to numbers through them, so the names
                // must be unique and built with the same Utility calls.
                Months.Add(monthName, i);
                banglaMonths.Add(monthName);
            }

            for (int j = App.FirstBanglaYear; j <= App.LastBanglaYear; j++)
            {
                string yearName = Utility.ConvertNumberToBangla(j.ToString());
                Years.Add(yearName, j);
                banglaYears.Add(yearName);
            }

            PickerList = new ObservableCollection<object>();
            PickerList.Add(banglaMonths);
            PickerList.Add(banglaYears);

            PickerHeader = new ObservableCollection<string>();
            PickerHeader.Add("মাস");
            PickerHeader.Add("সাল");

            InitializeComponent();
            BindingContext = this;

            // Year and Month default to 0 and nothing sets them before this point in the
            // constructor. This branch therefore always starts the view on today's Bangla month.
            if (Year == 0 || Month == 0)
            {
                BanglaDateConverter converter = new BanglaDateConverter();
                DateTime today = DateTime.Now;
                converter.ConvertDate(today.Day, today.Month, today.Year, ConversionType.ToBangla);
                Year = converter.BanglaDate.Year;
                Month = converter.BanglaDate.Month;
            }

            if (Device.RuntimePlatform == Device.UWP)
            {
                pickerPlaceholder.Children.Clear();
                // After the clear, placeholder holds the ScrollView, pickerPlaceholder and the
                // spinner. Index 2 puts the picker before the spinner, which stays last. On UWP
                // the picker then lives here, which is why ReAssignPicker skips UWP.
                placeholder.Children.Insert(2, picker);
            }

            RenderView();
        }

        /// <summary>
        /// Render the calendar view.
        /// </summary>
        public void RenderView()
        {
            spinner.IsVisible = true;
            grdHeader.Children.Clear();

            //render header
            if (DisplayHeaderTitle)
            {
                StackLayout grdTitle = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Center,
                    Spacing = 4
                };

                Label lblTitle = new Label
                {
                    Text =
                        $"{Utility.GetBanglaMonthName(Month, MonthNameType.FullName)} {Utility.ConvertNumberToBangla(Year.ToString())}",
                    Style = Xamarin.Forms.Application.Current.Resources["calendarHeaderTitle"] as Style
                };

                Label lblIcon = new Label
                {
                    Text = App.IconDown,
                    Style = Xamarin.Forms.Application.Current.Resources["iconLbl"] as Style,
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Button)),
                    TextColor = Color.FromHex("#990000"),
                    VerticalOptions = LayoutOptions.Center
                };

                grdTitle.Children.Add(lblTitle);
                grdTitle.Children.Add(lblIcon);
                grdHeader.Children.Add(grdTitle);
            }

            // Navigation stops at the range the picker offers: before month 1 of FirstBanglaYear
            // and after month 12 of LastBanglaYear.
            if (Month <= 1 && Year <= App.FirstBanglaYear)
            {
                btnPrevious.IsEnabled = false;
            }
            else
            {
                btnPrevious.IsEnabled = true;
            }

            if (Month >= 12 && Year >= App.LastBanglaYear)
            {
                btnNext.IsEnabled = false;
            }
            else
            {
                btnNext.IsEnabled = true;
            }

            grdMonthGrid.Children.Clear();

            //Render index row
            int weekIndex = 2; //start with Saturday for Bangla calendar
            for (int i = 0; i < 7; i++)
            {
                StackLayout grdTH = new StackLayout
                {
                    Style = Xamarin.Forms.Application.Current.Resources["tableHeaderRow"] as Style,
                    Children =
                    {
                        new Label
                        {
                            Text = Utility.GetWeekdayName(weekIndex, WeekdayType.ShortName),
                            Style = Xamarin.Forms.Application.Current.Resources["tableHeaderText"] as Style
                        }
                    }
                };
                grdMonthGrid.Children.Add(grdTH, i, 0);
                weekIndex++;

                if (weekIndex > 7)
                {
                    weekIndex = 1;
                }
            }

            BanglaDateConverter bdc = new BanglaDateConverter();
            // This is the English date of the 1st of the shown Bangla month. firstDay and the
            // subtitle are derived from it.
            bdc.ConvertDate(1, Month, Year, ConversionType.ToEnglish);

            DateTime firstDay = new DateTime(bdc.EnglishDate.Year, bdc.EnglishDate.Month, bdc.EnglishDate.Day);
            int lastEnglishMonth = firstDay.Month;
            int lastEnglishYear = firstDay.Year;
            string lastEnglishYearSuffix = "";

            DateTime firstCellDate = firstDay.StartOfWeek(DayOfWeek.Sunday);

            List<DayOfWeek> weekends = new List<DayOfWeek>
            {
                DayOfWeek.Friday,
                DayOfWeek.Saturday,
            };

            // The top-left cell can fall before the 1st, so the converter is moved back to that
            // cell's date. The grid then opens with trailing days of the previous month. Otherwise
            // the converter still holds the 1st from the conversion above.
            if (firstDay.Date != firstCellDate.Date)
            {
                bdc.ConvertDate(firstCellDate.Day, firstCellDate.Month, firstCellDate.Year, ConversionType.ToBangla);
            }

            //Render data rows
            for (int i = 1; i < 7; i++)
            {
                for (int j = 0; j < 7; j++)
                {
                    string tableCell = "tableCell";
                    string textCell = "tableCellContentText";
                    string footerCell = "tableCellFooterText";

                    // Days outside the shown month get the inactive styles, keeping only the
                    // weekend shade. Today's highlight therefore applies only inside the month.
                    if (bdc.BanglaDate.Month != Month)
                    {
                        if (weekends.Any(day => day == bdc.DayOfWeek))
                        {
                            tableCell = "tableCellInactiveWeekend";
                        }
                        else
                        {
                            tableCell = "tableCellInactive";
                        }

                        textCell = "tableCellContentTextInactive";
                        footerCell = "tableCellFooterTextInactive";
                    }
                    else if (bdc.EnglishDate.Day == DateTime.Now.Day && bdc.EnglishDate.Month == DateTime.Now.Month
                        && bdc.EnglishDate.Year == DateTime.Now.Year)
                    {
                        tableCell = "tableCellActive";
                        textCell = "tableCellContentTextActive";
                        footerCell = "tableCellFooterTextActive";
                    }
                    else
                    {
                        if (weekends.Any(day => day == bdc.DayOfWeek))
                        {
                            tableCell = "tableCellWeekend";
                            textCell = "tableCellContentTextWeekend";
                            footerCell = "tableCellFooterTextWeekend";
                        }
                    }

                    string englishDay = bdc.EnglishDate.Day.ToString();
                    // The English 1st shows the short month name to mark where the English month
                    // changes within the grid.
                    if (bdc.EnglishDate.Day == 1)
                    {
                        englishDay = Utility.GetEnglishMonthName(bdc.EnglishDate.Month, false, MonthNameType.ShortName) + " 1";
                    }

                    StackLayout cell = new StackLayout
                    {
                        Style = Xamarin.Forms.Application.Current.Resources[tableCell] as Style,
                        Children =
                        {
                            new StackLayout
                            {
                                Style = Xamarin.Forms.Application.Current.Resources["tableCellContent"] as Style,
                                Children =
                                {
                                    new Label
                                    {
                                        Text = Utility.ConvertNumberToBangla(bdc.BanglaDate.Day.ToString()),
                                        Style = Xamarin.Forms.Application.Current.Resources[textCell] as Style
                                    }
                                }
                            },

                            new StackLayout
                            {
                                Style = Xamarin.Forms.Application.Current.Resources["tableCellFooter"] as Style,
                                Children =
                                {
                                    new Label
                                    {
                                        Text = englishDay,
                                        Style = Xamarin.Forms.Application.Current.Resources[footerCell] as Style
                                    },
                                }
                            }
                        }
                    };

                    // The hidden label carries the cell's English date as "day-month-year" without
                    // zero padding. Date_Tapped parses it back with Convert.ToInt32, so the
                    // separator and field order must stay in step with that parser.
                    Label lblDate = new Label
                    {
                        IsVisible = false,
                        Text = $"{bdc.EnglishDate.Day}-{bdc.EnglishDate.Month}-{bdc.EnglishDate.Year}"
                    };
                    // Index 0 is required. Date_Tapped reads the first child of the tapped cell as
                    // this label.
                    cell.Children.Insert(0, lblDate);

                    // Each render builds new cells with their own recognizer. The old cells go
                    // with Children.Clear above.
                    TapGestureRecognizer tgr = new TapGestureRecognizer();
                    tgr.Tapped += Date_Tapped;
                    cell.GestureRecognizers.Add(tgr);

                    grdMonthGrid.Children.Add(cell, j, i);
                    bdc.NextDay();

                    // The check runs after NextDay, so it looks at the following day. When the
                    // grid ends, lastEnglishMonth and lastEnglishYear hold the English month and
                    // year of the displayed Bangla month's last day. Until then they keep the first
                    // day's values, so a month inside one English month gets no dash in the
                    // subtitle.
                    if (bdc.BanglaDate.Month == Month && bdc.BanglaDate.Year == Year)
                    {
                        lastEnglishMonth = bdc.EnglishDate.Month;
                        lastEnglishYear = bdc.EnglishDate.Year;
                    }
                }
            }

            // This happens only when the Bangla month runs into the next English year.
            // Substring(2) on a four-digit year keeps its last two digits, which are appended as
            // "-yy" after the first day's year.
            if (lastEnglishYear > firstDay.Year)
            {
                //appending "-yy"
                lastEnglishYearSuffix = lastEnglishYear.ToString().Substring(2);
            }

            if (DisplayHeaderSubtitle)
            {
                Label lblSubtitle = new Label
                {
                    Text = $"{Utility.GetEnglishMonthName(firstDay.Month, false, MonthNameType.ShortName)}" +
                        $"{(lastEnglishMonth != firstDay.Month ? "-" + Utility.GetEnglishMonthName(lastEnglishMonth, false, MonthNameType.ShortName) : "")} " +
                        $"{firstDay.Year.ToString()}",
                    Style = Xamarin.Forms.Application.Current.Resources["calendarHeaderSubtitle"] as Style
                };

                if (!string.IsNullOrEmpty(lastEnglishYearSuffix))
                {
                    lblSubtitle.Text += "-" + lastEnglishYearSuffix;
                }

                grdHeader.Children.Add(lblSubtitle);
            }

            spinner.IsVisible = false;
            SetPickerSelectedItem();
        }

        /// <summary>
        /// Sets the picker selected item.
        /// </summary>
        public void SetPickerSelectedItem()
        {
            // The selected item is one value per picker column, in PickerList order: month name,
            // then year. It uses the same strings as the column items so the picker can match
            // them.
            ObservableCollection<object> collection = new ObservableCollection<object>
            {
                Utility.GetBanglaMonthName(Month, MonthNameType.FullName),
                Utility.ConvertNumberToBangla(Year.ToString())
            };

            picker.SelectedItem = collection;
        }

        /// <summary>
        /// Move to next month.
        /// </summary>
        private void ToNextMonth()
        {
            // Month 12 wraps to 1 of the next year. A Month outside 1 to 12 is left as it is but
            // still re-rendered.
            if (Month < 12)
            {
                Month++;
            }
            else if (Month == 12)
            {
                Month = 1;
                Year++;
            }

            RenderView();
        }

        /// <summary>
        /// Move to previous month.
        /// </summary>
        private void ToPreviousMonth()
        {
            // Month 1 wraps to 12 of the previous year.
            if (Month > 1)
            {
                Month--;
            }
            else if (Month == 1)
            {
                Month = 12;
                Year--;
            }

            RenderView();
        }

        /// <summary>
        /// Handles to event for the next clicked.
        /// </summary>
        /// <param name="sender">The source object of the event.</param>
        /// <param name="e">This is used to handle the event data for the event.</param>
        private void Next_Clicked(object sender, EventArgs e)
        {
            ToNextMonth();
        }

        /// <summary>
        /// Handles to event for the previous clicked.
        /// </summary>
        /// <param name="sender">The source object of the event.</param>
        /// <param name="e">This is used to handle the event data for the event.</param>
        private void Previous_Clicked(object sender, EventArgs e)
        {
            ToPreviousMonth();
        }

        /// <summary>
        /// Handles to event for the swipe done.
        /// </summary>
        /// <param name="sender">The source object of the event.</param>
        /// <param name="e">This is used to handle the event data for the event.</param>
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
        /// Handles to event for the header tapped.
        /// </summary>
        /// <param name="sender">The source object of the event.</param>
        /// <param name="e">This is used to handle the event data for the event.</param>
        private void Header_Tapped(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                //To fix model dialog bindable issue
                picker.SetBinding(SfPicker.ItemsSourceProperty, new Binding("PickerList"));
            }

            // The selection is reset to the displayed month before opening, so the picker does not
            // show a choice left from an earlier cancel.
            SetPickerSelectedItem();
            ReAssignPicker();

            pickerPlaceholder.IsVisible = true;
            picker.IsOpen = true;
        }

        private void Date_Tapped(object sender, EventArgs e)
        {
            // A new popup is built on every tap, without header or footer, holding a
            // DateDetailView for the tapped English date.
            Syncfusion.XForms.PopupLayout.SfPopupLayout sfPopupLayout = new Syncfusion.XForms.PopupLayout.SfPopupLayout();
            sfPopupLayout.PopupView.ShowHeader = false;
            sfPopupLayout.PopupView.ShowFooter = false;

            // Children[0] is the hidden label that RenderView inserts first, so cell children must
            // keep that order. Its text splits into day, month and year in the same order the
            // CustomDate constructor takes them.
            string[] dateSplit = ((sender as StackLayout).Children[0] as Label).Text.Split('-');

            CustomDate englishDate = new CustomDate(Convert.ToInt32(dateSplit[0]), Convert.ToInt32(dateSplit[1]), Convert.ToInt32(dateSplit[2]));
            DataTemplate template = new DataTemplate(() =>
            {
                return new DateDetailView
                {
                    EnglishDate = englishDate
                };
            });
            sfPopupLayout.PopupView.ContentTemplate = template;
            sfPopupLayout.Show(false);
        }

        private void Picker_Cancelled(object sender, EventArgs e)
        {
            picker.IsOpen = false;
        }

        private void Picker_Submitted(object sender, EventArgs e)
        {
            ObservableCollection<object> data = (ObservableCollection<object>)picker.SelectedItem;

            // Keys always come from the picker columns. Years holds only FirstBanglaYear to
            // LastBanglaYear, so the lookup covers the selectable range.
            int month = Months[data[0].ToString()];
            int year = Years[data[1].ToString()];

            // The grid is rebuilt only when the selection differs from the current month; the
            // picker is closed either way.
            if (year != Year || month != Month)
            {
                Month = month;
                Year = year;
                RenderView();
            }

            picker.IsOpen = false;
        }

        private void Picker_Closed(object sender, EventArgs e)
        {
            // The overlay grid is hidden here, so every path that closes the picker also removes
            // the full-size placeholder.
            pickerPlaceholder.IsVisible = false;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            // A resize while the picker is open puts it back into pickerPlaceholder.
            if (picker.IsOpen)
            {
                ReAssignPicker();
            }

            base.OnSizeAllocated(width, height);
        }

        private void ReAssignPicker()
        {
            if (Device.RuntimePlatform != Device.UWP)
            {
                // Children.Clear detaches the picker from its parent, then it is added back to
                // pickerPlaceholder.
                pickerPlaceholder.Children.Clear();
                pickerPlaceholder.Children.Add(picker);
            }
        }
    }
}
