// Stand-in for Syncfusion.XForms.ComboBox (SfComboBox, Syncfusion Essential Studio, paid, not served): a drop-down over
// DataSource/ItemsSource, no drawing. The host picks with SelectItem(i) (or sets SelectedItem / Text); a change of
// SelectedItem sets Text to the item's DisplayMemberPath value and raises SelectionChanged. With a MultiSelectMode,
// SelectedItem is the list of picked items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace Syncfusion.XForms.ComboBox
{
    /// <summary>
    /// The stub lacks Delimiter, which the Syncfusion combo box also offers for showing picked
    /// items as delimited text.
    /// </summary>
    public enum MultiSelectMode { None, Token }
    public enum TokensWrapMode { None, Wrap }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(object value) { Value = value; }
        public object Value { get; }
    }

    public class FilterCollectionChangedEventArgs : EventArgs { }

    public class SfComboBox : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfComboBox), null);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfComboBox), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfComboBox)b).SelectedItemChanged(n));
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SfComboBox), string.Empty, BindingMode.TwoWay);
        public static readonly BindableProperty DisplayMemberPathProperty = BindableProperty.Create(nameof(DisplayMemberPath), typeof(string), typeof(SfComboBox), null);
        public static readonly BindableProperty MultiSelectModeProperty = BindableProperty.Create(nameof(MultiSelectMode), typeof(MultiSelectMode), typeof(SfComboBox), MultiSelectMode.None);
        /// <summary>
        /// Stored only: there is no text box to type into here, whereas the Syncfusion control lets
        /// the user edit its text when this is true.
        /// </summary>
        public static readonly BindableProperty IsEditableModeProperty = BindableProperty.Create(nameof(IsEditableMode), typeof(bool), typeof(SfComboBox), false);
        /// <summary>
        /// Stored only: no list is narrowed by typed text here, whereas the Syncfusion control
        /// filters its drop-down items by the entered text when this is true.
        /// </summary>
        public static readonly BindableProperty AllowFilteringProperty = BindableProperty.Create(nameof(AllowFiltering), typeof(bool), typeof(SfComboBox), false);
        public static readonly BindableProperty EnableAutoSizeProperty = BindableProperty.Create(nameof(EnableAutoSize), typeof(bool), typeof(SfComboBox), false);
        public static readonly BindableProperty IsSelectedItemsVisibleInDropDownProperty = BindableProperty.Create(nameof(IsSelectedItemsVisibleInDropDown), typeof(bool), typeof(SfComboBox), true);
        public static readonly BindableProperty TokensWrapModeProperty = BindableProperty.Create(nameof(TokensWrapMode), typeof(TokensWrapMode), typeof(SfComboBox), TokensWrapMode.None);
        public static readonly BindableProperty ShowBorderProperty = BindableProperty.Create(nameof(ShowBorder), typeof(bool), typeof(SfComboBox), true);
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(SfComboBox), Color.Default);
        public static readonly BindableProperty WatermarkColorProperty = BindableProperty.Create(nameof(WatermarkColor), typeof(Color), typeof(SfComboBox), Color.Default);
        public static readonly BindableProperty DropDownItemHeightProperty = BindableProperty.Create(nameof(DropDownItemHeight), typeof(double), typeof(SfComboBox), 40d);
        public static readonly BindableProperty MaximumDropDownHeightProperty = BindableProperty.Create(nameof(MaximumDropDownHeight), typeof(double), typeof(SfComboBox), 400d);

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }

        /// <summary>The items to pick from (the same as ItemsSource).</summary>
        public IEnumerable DataSource { get => ItemsSource; set => ItemsSource = value; }

        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public string DisplayMemberPath { get => (string)GetValue(DisplayMemberPathProperty); set => SetValue(DisplayMemberPathProperty, value); }
        public MultiSelectMode MultiSelectMode { get => (MultiSelectMode)GetValue(MultiSelectModeProperty); set => SetValue(MultiSelectModeProperty, value); }
        public bool IsEditableMode { get => (bool)GetValue(IsEditableModeProperty); set => SetValue(IsEditableModeProperty, value); }
        public bool AllowFiltering { get => (bool)GetValue(AllowFilteringProperty); set => SetValue(AllowFilteringProperty, value); }
        public bool EnableAutoSize { get => (bool)GetValue(EnableAutoSizeProperty); set => SetValue(EnableAutoSizeProperty, value); }
        public bool IsSelectedItemsVisibleInDropDown { get => (bool)GetValue(IsSelectedItemsVisibleInDropDownProperty); set => SetValue(IsSelectedItemsVisibleInDropDownProperty, value); }
        public TokensWrapMode TokensWrapMode { get => (TokensWrapMode)GetValue(TokensWrapModeProperty); set => SetValue(TokensWrapModeProperty, value); }
        public bool ShowBorder { get => (bool)GetValue(ShowBorderProperty); set => SetValue(ShowBorderProperty, value); }
        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public Color WatermarkColor { get => (Color)GetValue(WatermarkColorProperty); set => SetValue(WatermarkColorProperty, value); }
        public double DropDownItemHeight { get => (double)GetValue(DropDownItemHeightProperty); set => SetValue(DropDownItemHeightProperty, value); }
        public double MaximumDropDownHeight { get => (double)GetValue(MaximumDropDownHeightProperty); set => SetValue(MaximumDropDownHeightProperty, value); }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        /// <summary>The text shown for an item: its DisplayMemberPath property, else the item itself.</summary>
        public string DisplayText(object item)
        {
            var property = DisplayMemberPath == null ? null : item?.GetType().GetProperty(DisplayMemberPath, BindingFlags.Public | BindingFlags.Instance);
            return (property != null ? property.GetValue(item) : item)?.ToString();
        }

        /// <summary>The host picks item i of the list: it becomes SelectedItem, or with a MultiSelectMode is added to
        /// (or, when picked already, removed from) the SelectedItem list.</summary>
        public void SelectItem(int index)
        {
            var item = ItemsSource.Cast<object>().ElementAt(index);
            if (MultiSelectMode == MultiSelectMode.None)
            {
                SelectedItem = item;
                return;
            }
            var picked = new ObservableCollection<object>((SelectedItem as IEnumerable<object>) ?? Enumerable.Empty<object>());
            if (!picked.Remove(item))
                picked.Add(item);
            SelectedItem = picked;
        }

        void SelectedItemChanged(object item)
        {
            Text = item == null ? string.Empty
                : item is IEnumerable<object> picked && MultiSelectMode != MultiSelectMode.None ? string.Join(", ", picked.Select(DisplayText))
                : DisplayText(item);
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(item));
        }
    }
}
