/*
 * A Xamarin.Forms page whose click handlers each hand one fixed web address to Device.OpenUri,
 * which asks the platform to open it outside the app. The constructor loads the compiled XAML
 * before anything else, and the handlers share no state.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BanglaCalendar.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtherServicesPage : ContentPage
    {
        public OtherServicesPage()
        {
            InitializeComponent();
            // Makes the page its own binding context, so any bindings in its XAML resolve against
            // this page's members.
            BindingContext = this;
        }

        /// <summary>
        /// Each handler ignores sender and e. The Uri is built from the literal at click time, so a
        /// malformed address would throw only when that button is pressed.
        /// </summary>
        void BanglaTyping_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://services.example/typing/"));
        }

        void DateConverter_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://services.example/date/"));
        }

        void FontConverter_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://services.example/font-converter/"));
        }

        void TouristPlaces_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://places.example"));
        }

        void BanglaKobita_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://poetry.example"));
        }

        void GaanerPata_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("http://songs.example"));
        }

        void BanglaSites_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://sites.example"));
        }

        void Tarunyo_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://blog.example"));
        }

        void GalviNia_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://services.example"));
        }
    }
}
