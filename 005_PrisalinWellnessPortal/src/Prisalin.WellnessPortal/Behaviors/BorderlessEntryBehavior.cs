using System;
using System.Linq;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Behaviors
{
    /// <summary>
    /// The search box (SearchEntry) over a list: what is typed in its borderless entry filters the list beside it (rows
    /// with a text that contains it); the clear button empties the entry.
    /// </summary>
    public class BorderlessEntryBehavior : Behavior<ContentView>
    {
        ContentView view;
        Entry entry;

        protected override void OnAttachedTo(ContentView bindable)
        {
            base.OnAttachedTo(bindable);
            view = bindable;
            view.PropertyChanged += View_PropertyChanged;
            Wire();
        }

        protected override void OnDetachingFrom(ContentView bindable)
        {
            view.PropertyChanged -= View_PropertyChanged;
            if (entry != null)
                entry.TextChanged -= Entry_TextChanged;
            base.OnDetachingFrom(bindable);
        }

        // the behaviour is attached before the content is loaded: wire the entry and the clear button once they are there
        void View_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ContentView.Content))
                Wire();
        }

        /// <summary>
        /// Runs on attach and on every Content change. Once the "ChatEditor" entry is found nothing
        /// is rewired, so the clear button is hooked only once.
        /// </summary>
        void Wire()
        {
            if (entry != null || !(view.FindByName("ChatEditor") is Entry found))
                return;
            entry = found;
            entry.TextChanged += Entry_TextChanged;
            if (view.FindByName("BtnClear") is Syncfusion.XForms.Buttons.SfButton clear)
                clear.Clicked += (s, a) => entry.Text = string.Empty;
        }

        void Entry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Takes the first SfListView found, depth first, among the parent layout's children.
            // Without a Layout<View> parent or a list, typing filters nothing.
            var list = (view.Parent as Layout<View>)?.Children.SelectMany(Lists).FirstOrDefault();
            if (list?.DataSource == null)
                return;
            var text = e.NewTextValue?.Trim();
            // Whitespace-only text removes the filter. Otherwise the text is trimmed, so "  ann "
            // matches a row containing "Joanne".
            list.DataSource.Filter = string.IsNullOrEmpty(text) ? null : (Predicate<object>)(item => Shows(item, text));
            list.DataSource.RefreshFilter();
        }

        /// <summary>
        /// A row shows if any public, non-indexed string property contains the text, ignoring case.
        /// Null properties never match.
        /// </summary>
        static bool Shows(object item, string text) =>
            item.GetType().GetProperties().Where(p => p.PropertyType == typeof(string) && p.GetIndexParameters().Length == 0)
                .Any(p => (p.GetValue(item) as string)?.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);

        static System.Collections.Generic.IEnumerable<SfListView> Lists(Element element) =>
            element is SfListView list ? new[] { list } : element.LogicalChildren.SelectMany(Lists);
    }
}
