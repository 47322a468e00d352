// Stand-in for the AurisIdeas.Controls library: BulletListControl, a plain view holding its items and font sizes;
// nothing is drawn.
using System.Collections.Generic;
using Xamarin.Forms;

namespace AurisIdeas.Controls
{
    public class BulletListControl : View
    {
        public static readonly BindableProperty ItemsProperty = BindableProperty.Create(nameof(Items), typeof(IEnumerable<string>), typeof(BulletListControl), null);
        public static readonly BindableProperty BulletCharacterFontSizeProperty = BindableProperty.Create(nameof(BulletCharacterFontSize), typeof(double), typeof(BulletListControl), 14d);
        public static readonly BindableProperty ListItemFontSizeProperty = BindableProperty.Create(nameof(ListItemFontSize), typeof(double), typeof(BulletListControl), 14d);

        public IEnumerable<string> Items { get => (IEnumerable<string>)GetValue(ItemsProperty); set => SetValue(ItemsProperty, value); }
        public double BulletCharacterFontSize { get => (double)GetValue(BulletCharacterFontSizeProperty); set => SetValue(BulletCharacterFontSizeProperty, value); }
        public double ListItemFontSize { get => (double)GetValue(ListItemFontSizeProperty); set => SetValue(ListItemFontSizeProperty, value); }
    }
}
