// Stand-in for Syncfusion.SfPicker.XForms (SfPicker, Syncfusion Essential Studio, paid, not served): a picker over
// ItemsSource, no drawing. When ItemsSource holds collections it has one column per collection and SelectedItem is the list of
// the picked item of each column. The host opens it (IsOpen), picks with SelectItem and presses OK or Cancel through
// SendOkButtonClicked / SendCancelButtonClicked (Cancel puts back the selection it was opened with).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.SfPicker.XForms
{
    public enum PickerMode { Default, Dialog }

    public class SelectionChangedEventArgs : EventArgs
    {
    }

    public class SfPicker : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfPicker), null);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfPicker), null, BindingMode.TwoWay);
        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfPicker), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => { var picker = (SfPicker)b; if ((bool)n) picker.openedWith = picker.SelectedItem; });
        public static readonly BindableProperty PickerModeProperty = BindableProperty.Create(nameof(PickerMode), typeof(PickerMode), typeof(SfPicker), PickerMode.Default);
        public static readonly BindableProperty HeaderTextProperty = BindableProperty.Create(nameof(HeaderText), typeof(string), typeof(SfPicker), null);
        public static readonly BindableProperty ColumnHeaderTextProperty = BindableProperty.Create(nameof(ColumnHeaderText), typeof(object), typeof(SfPicker), null);
        public static readonly BindableProperty ShowHeaderProperty = BindableProperty.Create(nameof(ShowHeader), typeof(bool), typeof(SfPicker), true);
        public static readonly BindableProperty ShowFooterProperty = BindableProperty.Create(nameof(ShowFooter), typeof(bool), typeof(SfPicker), false);
        public static readonly BindableProperty ShowColumnHeaderProperty = BindableProperty.Create(nameof(ShowColumnHeader), typeof(bool), typeof(SfPicker), false);
        public static readonly BindableProperty HeaderBackgroundColorProperty = BindableProperty.Create(nameof(HeaderBackgroundColor), typeof(Color), typeof(SfPicker), Color.Default);
        public static readonly BindableProperty ColumnHeaderBackgroundColorProperty = BindableProperty.Create(nameof(ColumnHeaderBackgroundColor), typeof(Color), typeof(SfPicker), Color.Default);
        public static readonly BindableProperty ColumnHeaderHeightProperty = BindableProperty.Create(nameof(ColumnHeaderHeight), typeof(double), typeof(SfPicker), 40d);
        public static readonly BindableProperty PickerHeightProperty = BindableProperty.Create(nameof(PickerHeight), typeof(double), typeof(SfPicker), 400d);
        public static readonly BindableProperty PickerWidthProperty = BindableProperty.Create(nameof(PickerWidth), typeof(double), typeof(SfPicker), 300d);

        object openedWith;

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }
        public PickerMode PickerMode { get => (PickerMode)GetValue(PickerModeProperty); set => SetValue(PickerModeProperty, value); }
        public string HeaderText { get => (string)GetValue(HeaderTextProperty); set => SetValue(HeaderTextProperty, value); }
        public object ColumnHeaderText { get => GetValue(ColumnHeaderTextProperty); set => SetValue(ColumnHeaderTextProperty, value); }
        public bool ShowHeader { get => (bool)GetValue(ShowHeaderProperty); set => SetValue(ShowHeaderProperty, value); }
        public bool ShowFooter { get => (bool)GetValue(ShowFooterProperty); set => SetValue(ShowFooterProperty, value); }
        public bool ShowColumnHeader { get => (bool)GetValue(ShowColumnHeaderProperty); set => SetValue(ShowColumnHeaderProperty, value); }
        public Color HeaderBackgroundColor { get => (Color)GetValue(HeaderBackgroundColorProperty); set => SetValue(HeaderBackgroundColorProperty, value); }
        public Color ColumnHeaderBackgroundColor { get => (Color)GetValue(ColumnHeaderBackgroundColorProperty); set => SetValue(ColumnHeaderBackgroundColorProperty, value); }
        public double ColumnHeaderHeight { get => (double)GetValue(ColumnHeaderHeightProperty); set => SetValue(ColumnHeaderHeightProperty, value); }
        public double PickerHeight { get => (double)GetValue(PickerHeightProperty); set => SetValue(PickerHeightProperty, value); }
        public double PickerWidth { get => (double)GetValue(PickerWidthProperty); set => SetValue(PickerWidthProperty, value); }

        public event EventHandler<SelectionChangedEventArgs> OkButtonClicked;
        public event EventHandler<SelectionChangedEventArgs> CancelButtonClicked;

        /// <summary>The columns when ItemsSource holds collections; null for a single column.</summary>
        public IReadOnlyList<IList<object>> Columns
        {
            get
            {
                var entries = ItemsSource?.Cast<object>().ToList();
                if (entries == null || entries.Count == 0 || !entries.All(e => e is IEnumerable && !(e is string)))
                    return null;
                return entries.Select(e => (IList<object>)((IEnumerable)e).Cast<object>().ToList()).ToList();
            }
        }

        /// <summary>The host picks item i of a column (0 for a single column). With columns, SelectedItem becomes a new list of
        /// each column's pick (the first item where none was picked yet).</summary>
        public void SelectItem(int column, int index)
        {
            var columns = Columns;
            if (columns == null)
            {
                SelectedItem = ItemsSource.Cast<object>().ElementAt(index);
                return;
            }
            var current = SelectedItem as IList;
            var picks = new ObservableCollection<object>(columns.Select((c, i) => current != null && i < current.Count ? current[i] : c.FirstOrDefault()));
            picks[column] = columns[column][index];
            SelectedItem = picks;
        }

        /// <summary>The host presses OK: the picker closes and OkButtonClicked gets the selection.</summary>
        public void SendOkButtonClicked()
        {
            IsOpen = false;
            OkButtonClicked?.Invoke(this, new SelectionChangedEventArgs());
        }

        /// <summary>The host presses Cancel: the selection goes back to what it was when opened and the picker closes.</summary>
        public void SendCancelButtonClicked()
        {
            SelectedItem = openedWith;
            IsOpen = false;
            CancelButtonClicked?.Invoke(this, new SelectionChangedEventArgs());
        }
    }
}
