using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using BanglaCalendar.Models;
using BanglaCalendar.Views;
using Syncfusion.ListView.XForms;
using Syncfusion.SfPicker.XForms;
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

        public static SfListView Menu => ((MenuPage)Main.Master).FindByName<SfListView>("ListViewMenu");

        /// <summary>
        /// Chooses the menu entry of the page, as a tap on it does, and returns the page shown.
        /// </summary>
        public static Page Choose(MenuItemType id)
        {
            Menu.SelectedItem = ((IEnumerable<HomeMenuItem>)Menu.ItemsSource).Single(item => item.Id == id);
            return Shown;
        }

        public static void Click(Button button)
        {
            ((IButtonController)button).SendClicked();
        }

        public static void Tap(View view)
        {
            view.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(view);
        }

        /// <summary>
        /// The text of the first label at the end of the path of child indexes below the layout.
        /// </summary>
        public static string Text(View view, params int[] path)
        {
            foreach (int index in path)
            {
                view = ((Layout<View>)view).Children[index];
            }

            return ((Label)view).Text;
        }

        /// <summary>
        /// The month view of a calendar page, as its title, subtitle and day cells show it.
        /// </summary>
        public class Calendar
        {
            readonly ContentView view;

            public Calendar(Page page)
            {
                view = page.FindByName<ContentView>("monthView");
            }

            public T Find<T>(string name) => view.FindByName<T>(name);

            public string Title => Text(Find<StackLayout>("grdHeader"), 0, 0);

            public string Subtitle => Text(Find<StackLayout>("grdHeader"), 1);

            /// <summary>
            /// The 42 day cells, row by row from the top left.
            /// </summary>
            public List<StackLayout> Days => Find<Grid>("grdMonthGrid").Children.Skip(7).Cast<StackLayout>().ToList();

            public SfPicker Picker => Find<SfPicker>("picker");

            public bool OverlayShown => Find<View>("pickerPlaceholder").IsVisible;

            public void Swipe(SwipeDirection direction)
            {
                Grid grid = Find<Grid>("grdMonthGrid");
                grid.GestureRecognizers.OfType<SwipeGestureRecognizer>().Single(swipe => swipe.Direction == direction).SendSwiped(grid, direction);
            }

            /// <summary>
            /// Opens the picker from the title, chooses the month and year and clicks ✓ (or ✗).
            /// </summary>
            public void Pick(string month, string year, bool submit = true)
            {
                Tap(Find<StackLayout>("grdHeader"));
                Assert.True(Picker.IsOpen && OverlayShown);
                Picker.SelectedItem = new ObservableCollection<object> { month, year };
                Click((Button)((Grid)Picker.FooterView).Children[submit ? 1 : 0]);
            }
        }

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
