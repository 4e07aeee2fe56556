/*
 * Builds the app's side menu as a Syncfusion list of seven HomeMenuItem entries. Picking an entry
 * asks the root MainPage to navigate to it, with a spinner shown while that navigation is awaited.
 * SelectMenu lets other code move the highlight to the entry for a given MenuItemType id.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BanglaCalendar.Models;
using Syncfusion.ListView.XForms;

namespace BanglaCalendar.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : ContentPage
    {
        List<HomeMenuItem> menuItems;
        /// <summary>
        /// Evaluated on every access, so it follows whatever page is currently
        /// Application.Current.MainPage.
        /// </summary>
        MainPage RootPage => Application.Current.MainPage as MainPage;

        public MenuPage()
        {
            InitializeComponent();
            // The page binds to itself, so bindings in the XAML resolve against this page's own
            // members.
            BindingContext = this;

            if (Device.RuntimePlatform == Device.iOS)
            {
                this.Title = "☰";
            }
            else
            {
                this.Title = "বাংলা+ ক্যালেন্ডার";
            }

            
            if (Device.RuntimePlatform != Device.UWP)
            {
                // Every platform except UWP gets a 30-unit top margin on the list.
                ListViewMenu.Margin = new Thickness(0, 30, 0, 0);
            }

            menuItems = new List<HomeMenuItem>
            {
                new HomeMenuItem { Id = MenuItemType.Home, Title = "প্রথম পাতা" },
                new HomeMenuItem { Id = MenuItemType.BanglaCalendar, Title = "বাংলা ক্যালেন্ডার" },
                new HomeMenuItem { Id = MenuItemType.EnglishCalendar, Title = "খ্রিস্টাব্দ ক্যালেন্ডার" },
                new HomeMenuItem { Id = MenuItemType.HijriCalendar, Title = "হিজরী ক্যালেন্ডার" },
                new HomeMenuItem { Id = MenuItemType.CalendarInfo, Title = "ক্যালেন্ডার সম্পর্কে তথ্য" },
                new HomeMenuItem { Id = MenuItemType.OtherServices, Title = "অন্যান্য সার্ভিস" },
                new HomeMenuItem { Id = MenuItemType.AboutUs, Title = "আমাদের কথা" }
            };
            ListViewMenu.ItemsSource = menuItems;
            // The handler is attached only after this line, so this first selection of Home does
            // not trigger navigation.
            ListViewMenu.SelectedItem = menuItems[0];

            ListViewMenu.SelectionChanged += async (object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e) =>
            {
                // A cleared selection returns early, leaving the spinner unchanged.
                if (ListViewMenu.SelectedItem == null) return;
                spinner.IsVisible = true;
                // The enum is cast to int because NavigateFromMenu takes a plain integer id, which
                // is the same value SelectMenu switches on.
                var id = (int)((HomeMenuItem)ListViewMenu.SelectedItem).Id;
                await RootPage.NavigateFromMenu(id);
                // The spinner is hidden only after NavigateFromMenu finishes, so it stays visible
                // for the whole navigation.
                spinner.IsVisible = false;
            };
        }

        public void SelectMenu(int id)
        {
            // Cases are MenuItemType values, not list positions: CalendarInfo selects
            // menuItems[4]. Any other id, such as Settings, is ignored and leaves the selection
            // unchanged.
            switch(id)
            {
                case (int)MenuItemType.Home:
                    ListViewMenu.SelectedItem = menuItems[0];
                    break;
                case (int)MenuItemType.BanglaCalendar:
                    ListViewMenu.SelectedItem = menuItems[1];
                    break;
                case (int)MenuItemType.EnglishCalendar:
                    ListViewMenu.SelectedItem = menuItems[2];
                    break;
                case (int)MenuItemType.HijriCalendar:
                    ListViewMenu.SelectedItem = menuItems[3];
                    break;
                case (int)MenuItemType.CalendarInfo:
                    ListViewMenu.SelectedItem = menuItems[4];
                    break;
                case (int)MenuItemType.OtherServices:
                    ListViewMenu.SelectedItem = menuItems[5];
                    break;
                case (int)MenuItemType.AboutUs:
                    ListViewMenu.SelectedItem = menuItems[6];
                    break;
            }
        }

        void GalnoLor_Clicked(object sender, EventArgs e)
        {
            // Opens the link outside the app through the platform's URI handler.
            Device.OpenUri(new Uri("http://www.vendor-site.example"));
        }
    }
}
