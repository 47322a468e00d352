// Stand-in for Syncfusion.SfNavigationDrawer.XForms (SfNavigationDrawer, Syncfusion Essential Studio, paid, not served): the
// page content and a drawer (header and content views) as children, no drawing; IsOpen says whether the drawer is shown and
// ToggleDrawer() flips it.
using System.Collections.Generic;
using Syncfusion.XForms.Core;
using Xamarin.Forms;

namespace Syncfusion.SfNavigationDrawer.XForms
{
    public class SfNavigationDrawer : View
    {
        public static readonly BindableProperty ContentViewProperty = BindableProperty.Create(nameof(ContentView), typeof(View), typeof(SfNavigationDrawer), null, propertyChanged: Owned.Changed);
        public static readonly BindableProperty DrawerHeaderViewProperty = BindableProperty.Create(nameof(DrawerHeaderView), typeof(View), typeof(SfNavigationDrawer), null, propertyChanged: Owned.Changed);
        public static readonly BindableProperty DrawerContentViewProperty = BindableProperty.Create(nameof(DrawerContentView), typeof(View), typeof(SfNavigationDrawer), null, propertyChanged: Owned.Changed);
        public static readonly BindableProperty DrawerHeaderHeightProperty = BindableProperty.Create(nameof(DrawerHeaderHeight), typeof(double), typeof(SfNavigationDrawer), 100d);
        public static readonly BindableProperty DrawerFooterHeightProperty = BindableProperty.Create(nameof(DrawerFooterHeight), typeof(double), typeof(SfNavigationDrawer), 70d);
        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfNavigationDrawer), false, BindingMode.TwoWay);

        /// <summary>The page's own content (the drawer slides over it).</summary>
        public View ContentView { get => (View)GetValue(ContentViewProperty); set => SetValue(ContentViewProperty, value); }
        public View DrawerHeaderView { get => (View)GetValue(DrawerHeaderViewProperty); set => SetValue(DrawerHeaderViewProperty, value); }
        public View DrawerContentView { get => (View)GetValue(DrawerContentViewProperty); set => SetValue(DrawerContentViewProperty, value); }
        public double DrawerHeaderHeight { get => (double)GetValue(DrawerHeaderHeightProperty); set => SetValue(DrawerHeaderHeightProperty, value); }
        public double DrawerFooterHeight { get => (double)GetValue(DrawerFooterHeightProperty); set => SetValue(DrawerFooterHeightProperty, value); }
        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }

        /// <summary>
        /// Flips IsOpen at once, with no slide. Syncfusion's drawer animates open and shut and
        /// raises opening, opened, closing and closed events; this stub has none of those events.
        /// </summary>
        public void ToggleDrawer() => IsOpen = !IsOpen;

        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.With(ContentView, DrawerHeaderView, DrawerContentView);
    }
}
