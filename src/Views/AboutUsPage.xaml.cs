/*
 * Shows an about page whose click handlers each pass one fixed URI to Device.OpenUri, which lets
 * the platform pick the app to open: the dialer, the mail app or the browser. The handlers share
 * no state, so they may fire in any order.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BanglaCalendar.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutUsPage : ContentPage
    {
        public AboutUsPage()
        {
            InitializeComponent();
            // Setting the page itself as the binding context makes XAML bindings resolve against
            // this class's own members.
            BindingContext = this;
        }

        private void Phone_Clicked(object sender, EventArgs e)
        {
            // The tel scheme has the platform offer a phone call rather than open a browser.
            Device.OpenUri(new Uri("tel:+15550100123"));
        }

        private void Email_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("mailto:calendar@digonto.example"));
        }

        private void TouristPlaces_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://www.travel-guide.example"));
        }

        private void BanglaKobita_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://www.poems.example"));
        }

        private void GaanerPata_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("http://www.song-lyrics.example"));
        }

        private void Tarunyo_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://www.youth-blog.example"));
        }

        private void GalviNia_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://digonto.example"));
        }

        private void GalnoLor_Clicked(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("http://www.nilachol.example"));
        }

        private void DormevikEmail_Clicked(object sender, EventArgs e)
        {
            // As in Email_Clicked, the mailto scheme opens a new message in the default mail app
            // rather than a web page.
            Device.OpenUri(new Uri("mailto:info@nilachol.example"));
        }
    }
}
