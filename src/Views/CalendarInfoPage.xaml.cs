/*
 * A Xamarin.Forms page that builds its compiled XAML layout and binds it to itself.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BanglaCalendar.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarInfoPage : ContentPage
    {
        public CalendarInfoPage()
        {
            InitializeComponent();
            // XAML bindings on this page resolve against the page's own properties.
            BindingContext = this;
        }
    }
}
