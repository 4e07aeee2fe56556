/*
 * Shows a side menu beside a detail pane and swaps the detail to the page picked from the menu.
 * Each menu id maps to one NavigationPage, built on first request and reused afterwards, so a page
 * keeps its navigation stack between visits. NavigateFromMenu marks the menu entry, resets
 * calendar views, swaps the detail and closes the menu. On UWP, a size handler adjusts the bottom
 * padding.
 */
using BanglaCalendar.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BanglaCalendar.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : MasterDetailPage
    {
        /// <summary>
        /// Cache of detail pages, keyed by the integer value of MenuItemType.
        /// </summary>
        Dictionary<int, NavigationPage> MenuPages = new Dictionary<int, NavigationPage>();

        public MainPage()
        {
            InitializeComponent();

            MasterBehavior = MasterBehavior.SplitOnPortrait;

            // Seeds the cache with the detail declared in XAML, so a later Home request reuses it
            // instead of building a new HomePage.
            MenuPages.Add((int)MenuItemType.Home, (NavigationPage)Detail);

            Master.SizeChanged += Master_SizeChanged;
        }

        public async Task NavigateFromMenu(int id)
        {
            if (!MenuPages.ContainsKey(id))
            {
                switch (id)
                {
                    case (int)MenuItemType.Home:

					  MenuPages.Add(id, new NavigationPage(new HomePage()));
					  break;
					case (int)MenuItemType.OtherServices:

					  MenuPages.Add(id, new NavigationPage(new OtherServicesPage()));
					  break;
					case (int)MenuItemType.BanglaCalendar:

						MenuPages.Add(id, new NavigationPage(new BanglaCalendarPage()));
						break;
					case (int)MenuItemType.EnglishCalendar:

						MenuPages.Add(id, new NavigationPage(new EnglishCalendarPage()));
						break;
					case (int)MenuItemType.HijriCalendar:

						MenuPages.Add(id, new NavigationPage(new HijriCalendarPage()));
						break;
					case (int)MenuItemType.CalendarInfo:

						MenuPages.Add(id, new NavigationPage(new CalendarInfoPage()));
						break;
					case (int)MenuItemType.AboutUs:

						MenuPages.Add(id, new NavigationPage(new AboutUsPage()));
						break;
				}
            }

            var NewPage = MenuPages[id];

            // Picking the page already shown does nothing: there is no selection change or reset,
            // and the menu stays open.
            if (NewPage != null && Detail != NewPage)
            {
                ((MenuPage)Master).SelectMenu(id);

                // ResetView is set each time a calendar page is shown again, not only when it is
                // first created.
                switch (id)
                {
                    case (int)MenuItemType.BanglaCalendar:
                        ((BanglaCalendarPage)NewPage.CurrentPage).ResetView = true;
                        break;
                    case (int)MenuItemType.EnglishCalendar:
                        ((EnglishCalendarPage)NewPage.CurrentPage).ResetView = true;
                        break;
                    case (int)MenuItemType.HijriCalendar:
                        ((HijriCalendarPage)NewPage.CurrentPage).ResetView = true;
                        break;
                }

                Detail = NewPage;

                if (Device.RuntimePlatform == Device.Android)
                {
                    await Task.Delay(100);
                }
                // The menu closes only after Detail has been swapped.
                IsPresented = false;
            }
        }

        private void Master_SizeChanged(object sender, EventArgs e)
        {
            // When the menu is as tall as the whole page, both panes get 48 units of bottom
            // padding; any other height removes it.
            if (Master.Height == Height && Device.RuntimePlatform == Device.UWP)
            {
                Master.Padding = new Thickness(0, 0, 0, 48);
                Detail.Padding = new Thickness(0, 0, 0, 48);
            }
            else if (Master.Height != Height && Device.RuntimePlatform == Device.UWP)
            {
                Master.Padding = new Thickness(0, 0, 0, 0);
                Detail.Padding = new Thickness(0, 0, 0, 0);
            }
        }
    }
}
