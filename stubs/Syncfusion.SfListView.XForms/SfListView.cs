// Stand-in for the Syncfusion.Xamarin.SfListView package, which NuGet does not serve here.
// Written from the app's callers: it holds its items and the selected one, and tells of each
// change of selection; with no phone here it draws nothing.
using System;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public enum SelectionMode
    {
        None,
        Single
    }

    public enum SelectionGesture
    {
        Tap
    }

    /// <summary>
    /// Tells that the selected item has changed.
    /// </summary>
    public class ItemSelectionChangedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// A list of items, each drawn from ItemTemplate, of which one can be selected.
    /// </summary>
    public class SfListView : View
    {
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfListView), null, BindingMode.OneWay, null, OnSelectedItemChanged);

        /// <summary>
        /// Raised each time SelectedItem changes, to null too.
        /// </summary>
        public event EventHandler<ItemSelectionChangedEventArgs> SelectionChanged;

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public object ItemsSource { get; set; }

        public DataTemplate ItemTemplate { get; set; }

        public SelectionMode SelectionMode { get; set; }

        public SelectionGesture SelectionGesture { get; set; }

        public Color SelectionBackgroundColor { get; set; }

        public double ItemSize { get; set; }

        static void OnSelectedItemChanged(BindableObject bindable, object oldValue, object newValue)
        {
            SfListView listView = (SfListView)bindable;
            listView.SelectionChanged?.Invoke(listView, new ItemSelectionChangedEventArgs());
        }
    }
}
