// Stand-in for the Syncfusion.Xamarin.SfPicker package, which NuGet does not serve here.
// Written from the app's callers: it holds the columns, the chosen value of each column and
// whether it is open; with no phone here it draws nothing.
using System;
using Xamarin.Forms;

namespace Syncfusion.SfPicker.XForms
{
    /// <summary>
    /// How the picker is shown.
    /// </summary>
    public enum PickerMode
    {
        Default,
        Dialog
    }

    /// <summary>
    /// A picker of one value from each of its columns.
    /// </summary>
    public class SfPicker : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(object), typeof(SfPicker));

        public static readonly BindableProperty ColumnHeaderTextProperty = BindableProperty.Create(nameof(ColumnHeaderText), typeof(object), typeof(SfPicker));

        public static readonly BindableProperty ColumnHeaderFontFamilyProperty = BindableProperty.Create(nameof(ColumnHeaderFontFamily), typeof(string), typeof(SfPicker));

        public static readonly BindableProperty UnSelectedItemFontFamilyProperty = BindableProperty.Create(nameof(UnSelectedItemFontFamily), typeof(string), typeof(SfPicker));

        public static readonly BindableProperty SelectedItemFontFamilyProperty = BindableProperty.Create(nameof(SelectedItemFontFamily), typeof(string), typeof(SfPicker));

        bool isOpen;

        /// <summary>
        /// Raised when the picker goes from open to closed.
        /// </summary>
        public event EventHandler Closed;

        /// <summary>
        /// The columns: one collection of items for each.
        /// </summary>
        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object ColumnHeaderText
        {
            get { return GetValue(ColumnHeaderTextProperty); }
            set { SetValue(ColumnHeaderTextProperty, value); }
        }

        public string ColumnHeaderFontFamily
        {
            get { return (string)GetValue(ColumnHeaderFontFamilyProperty); }
            set { SetValue(ColumnHeaderFontFamilyProperty, value); }
        }

        public string UnSelectedItemFontFamily
        {
            get { return (string)GetValue(UnSelectedItemFontFamilyProperty); }
            set { SetValue(UnSelectedItemFontFamilyProperty, value); }
        }

        public string SelectedItemFontFamily
        {
            get { return (string)GetValue(SelectedItemFontFamilyProperty); }
            set { SetValue(SelectedItemFontFamilyProperty, value); }
        }

        /// <summary>
        /// The chosen value of each column, in the columns' order.
        /// </summary>
        public object SelectedItem { get; set; }

        public PickerMode PickerMode { get; set; }

        public bool ShowHeader { get; set; }

        public bool ShowColumnHeader { get; set; }

        public bool ShowFooter { get; set; }

        public double PickerWidth { get; set; }

        public double FooterHeight { get; set; }

        public Color ColumnHeaderBackgroundColor { get; set; }

        public Color ColumnHeaderTextColor { get; set; }

        public Color SelectionBackgroundColor { get; set; }

        /// <summary>
        /// The view shown below the columns.
        /// </summary>
        public View FooterView { get; set; }

        public bool IsOpen
        {
            get
            {
                return isOpen;
            }

            set
            {
                bool wasOpen = isOpen;
                isOpen = value;
                if (wasOpen && !value)
                {
                    Closed?.Invoke(this, EventArgs.Empty);
                }
            }
        }
    }
}
