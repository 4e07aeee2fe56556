// Stand-in for the Syncfusion.Xamarin.SfPopupLayout package, which NuGet does not serve here.
// Written from the app's callers: Show builds the popup's view and, with no phone to draw an
// overlay, pushes a page holding it modally on the app's main page.
using Xamarin.Forms;

namespace Syncfusion.XForms.PopupLayout
{
    /// <summary>
    /// What the popup shows.
    /// </summary>
    public class PopupView
    {
        public bool ShowHeader { get; set; }

        public bool ShowFooter { get; set; }

        /// <summary>
        /// Builds the view shown in the popup.
        /// </summary>
        public DataTemplate ContentTemplate { get; set; }
    }

    /// <summary>
    /// Shows a view over the screen.
    /// </summary>
    public class SfPopupLayout
    {
        public PopupView PopupView { get; } = new PopupView();

        /// <summary>
        /// Shows the popup over the screen.
        /// </summary>
        /// <param name="relative">Whether it is placed beside the layout; the stand-in centres it either way.</param>
        public void Show(bool relative)
        {
            ContentPage page = new ContentPage
            {
                Content = (View)PopupView.ContentTemplate.CreateContent()
            };
            _ = Application.Current.MainPage.Navigation.PushModalAsync(page);
        }
    }
}
