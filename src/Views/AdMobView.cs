/*
 * Declares an empty Xamarin.Forms view with no properties or behavior of its own.
 */
using Xamarin.Forms;

namespace BanglaCalendar.Views
{
    public class AdMobView : View
    {
        public AdMobView()
        {
        }
    }
}
