// Stand-in for the Xamarin.Forms element tree: Element (parent, logical children, names, dynamic resources, implicit
// styles), NavigableElement, VisualElement and View, with the bindable properties the project sets. No layout or drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    /// <summary>
    /// Setting Parent passes the binding context down, re-applies dynamic resources and looks up an
    /// implicit style. ElementCollection and the Content callbacks set the parent of each added
    /// child. Focus and measuring do nothing here, unlike Xamarin.Forms.
    /// </summary>
    public interface IResourcesProvider
    {
        bool IsResourcesCreated { get; }
        ResourceDictionary Resources { get; set; }
    }

    public interface IElementController { }

    public abstract class Element : BindableObject, IElementController, IDynamicResourceHandler
    {
        Element parent;
        readonly Dictionary<BindableProperty, string> dynamicResources = new Dictionary<BindableProperty, string>();

        /// <summary>
        /// This can be set any number of times here, whereas Xamarin.Forms throws
        /// InvalidOperationException when AutomationId is set a second time.
        /// </summary>
        public string AutomationId { get; set; }
        public string StyleId { get; set; }

        public Element Parent
        {
            get => parent;
            set
            {
                if (parent == value)
                    return;
                OnParentSetting();
                parent = value;
                SetInheritedBindingContext(parent?.BindingContext);
                OnParentSet();
                OnPropertyChanged(nameof(Parent));
            }
        }

        internal override object ParentBindingContext => parent?.BindingContext;

        /// <summary>The children this element owns in the element tree (content, layout children, templates' items).</summary>
        public virtual IEnumerable<Element> LogicalChildren => Enumerable.Empty<Element>();

        protected virtual void OnParentSetting() { }

        protected virtual void OnParentSet()
        {
            foreach (var pair in dynamicResources.ToList())
                ApplyDynamicResource(pair.Key, pair.Value);
            ApplyImplicitStyle();
        }

        internal virtual void ApplyImplicitStyle() { }

        protected override void OnBindingContextChanged()
        {
            foreach (var child in LogicalChildren.ToList())
                child?.SetInheritedBindingContext(BindingContext);
            base.OnBindingContextChanged();
        }

        /// <summary>Owns a child: sets its parent (which passes the binding context on).</summary>
        protected internal void OnChildAdded(Element child)
        {
            if (child != null)
                child.Parent = this;
        }

        protected internal void OnChildRemoved(Element child)
        {
            if (child != null && child.Parent == this)
                child.Parent = null;
        }

        public object FindByName(string name)
        {
            for (Element e = this; e != null; e = e.parent)
            {
                var scope = NameScope.GetNameScope(e);
                if (scope != null)
                    return scope.FindByName(name);
            }
            return null;
        }

        public T FindByName<T>(string name) => (T)FindByName(name);

        public void SetDynamicResource(BindableProperty property, string key)
        {
            dynamicResources[property] = key;
            ApplyDynamicResource(property, key);
        }

        void ApplyDynamicResource(BindableProperty property, string key)
        {
            if (TryFindResource(key, out var value))
                SetValueCore(property, value is DynamicResource d ? null : value, Source.Local);
        }

        /// <summary>Resource lookup up the tree, then in the application's resources.</summary>
        public bool TryFindResource(string key, out object value)
        {
            for (Element e = this; e != null; e = e.parent)
                if (e is IResourcesProvider provider && provider.IsResourcesCreated && provider.Resources.TryGetValue(key, out value))
                    return true;
            var app = Application.Current;
            if (app != null && app.Resources.TryGetValue(key, out value))
                return true;
            value = null;
            return false;
        }

    }

    public class NavigableElement : Element
    {
        public static readonly BindableProperty StyleProperty = BindableProperty.Create(nameof(Style), typeof(Style), typeof(NavigableElement), null,
            propertyChanged: (b, o, n) => ((NavigableElement)b).StyleChanged((Style)o, (Style)n));

        public Style Style
        {
            get => (Style)GetValue(StyleProperty);
            set => SetValue(StyleProperty, value);
        }

        Style implicitStyle;

        void StyleChanged(Style old, Style style)
        {
            (old ?? implicitStyle)?.Unapply(this);
            if (style != null)
            {
                implicitStyle?.Unapply(this);
                style.Apply(this);
            }
            else
                implicitStyle?.Apply(this);
        }

        internal override void ApplyImplicitStyle()
        {
            if (Style != null || implicitStyle != null)
                return;
            // Only the exact runtime type's full name is tried, so an implicit style for a base
            // type with ApplyToDerivedTypes is not found here. Xamarin.Forms walks the base types
            // to find such a style.
            if (TryFindResource(GetType().FullName, out var found) && found is Style style)
            {
                implicitStyle = style;
                style.Apply(this);
            }
        }

        /// <summary>
        /// This walks up to the nearest NavigationPage, else uses modal navigation. The internal
        /// setter discards its value, whereas Xamarin.Forms keeps the navigation assigned to it.
        /// </summary>
        public INavigation Navigation
        {
            get
            {
                for (Element e = this; e != null; e = e.Parent)
                    if (e is NavigationPage navigationPage)
                        return navigationPage.NavigationProxy;
                return Application.ModalNavigation;
            }
            internal set { }
        }
    }

    public class VisualElement : NavigableElement, IResourcesProvider, IAnimatable
    {
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(VisualElement), Color.Default);
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty OpacityProperty = BindableProperty.Create(nameof(Opacity), typeof(double), typeof(VisualElement), 1d);
        public static readonly BindableProperty HeightRequestProperty = BindableProperty.Create(nameof(HeightRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty WidthRequestProperty = BindableProperty.Create(nameof(WidthRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty MinimumHeightRequestProperty = BindableProperty.Create(nameof(MinimumHeightRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty RotationProperty = BindableProperty.Create(nameof(Rotation), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty FlowDirectionProperty = BindableProperty.Create(nameof(FlowDirection), typeof(FlowDirection), typeof(VisualElement), FlowDirection.MatchParent);

        public Color BackgroundColor { get => (Color)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }
        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }
        public double Opacity { get => (double)GetValue(OpacityProperty); set => SetValue(OpacityProperty, value); }
        public double HeightRequest { get => (double)GetValue(HeightRequestProperty); set => SetValue(HeightRequestProperty, value); }
        public double WidthRequest { get => (double)GetValue(WidthRequestProperty); set => SetValue(WidthRequestProperty, value); }
        public double MinimumHeightRequest { get => (double)GetValue(MinimumHeightRequestProperty); set => SetValue(MinimumHeightRequestProperty, value); }
        public double Rotation { get => (double)GetValue(RotationProperty); set => SetValue(RotationProperty, value); }
        public FlowDirection FlowDirection { get => (FlowDirection)GetValue(FlowDirectionProperty); set => SetValue(FlowDirectionProperty, value); }

        /// <summary>
        /// Returns true without moving focus or raising an event. Xamarin.Forms raises
        /// FocusChangeRequested and returns false when no handler is attached.
        /// </summary>
        public bool Focus() => true;

        /// <summary>
        /// Does nothing, whereas Xamarin.Forms raises FocusChangeRequested for a focused element.
        /// </summary>
        public void Unfocus() { }

        /// <summary>
        /// Does nothing, whereas Xamarin.Forms raises MeasureInvalidated.
        /// </summary>
        public virtual void InvalidateMeasure() { }
        protected virtual void OnSizeAllocated(double width, double height) { }

        ResourceDictionary resources;
        public bool IsResourcesCreated => resources != null;
        public ResourceDictionary Resources
        {
            get => resources ?? (resources = new ResourceDictionary());
            set => resources = value;
        }

        readonly ObservableCollection<Behavior> behaviors = new ObservableCollection<Behavior>();
        readonly ObservableCollection<TriggerBase> triggers = new ObservableCollection<TriggerBase>();

        public VisualElement()
        {
            behaviors.CollectionChanged += (s, e) =>
            {
                foreach (Behavior b in e.OldItems ?? new ArrayList()) b.DetachFrom(this);
                foreach (Behavior b in e.NewItems ?? new ArrayList()) b.AttachTo(this);
            };
            triggers.CollectionChanged += (s, e) =>
            {
                foreach (TriggerBase t in e.OldItems ?? new ArrayList()) t.DetachFrom(this);
                foreach (TriggerBase t in e.NewItems ?? new ArrayList()) t.AttachTo(this);
            };
        }

        public IList<Behavior> Behaviors => behaviors;
        public IList<TriggerBase> Triggers => triggers;

        /// <summary>
        /// Empty here; in Xamarin.Forms it carries the Focus and Result values that a focus request
        /// sets and reads.
        /// </summary>
        public class FocusRequestArgs : EventArgs { }
    }

    public class View : VisualElement
    {
        public static readonly BindableProperty HorizontalOptionsProperty = BindableProperty.Create(nameof(HorizontalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
        public static readonly BindableProperty VerticalOptionsProperty = BindableProperty.Create(nameof(VerticalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
        public static readonly BindableProperty MarginProperty = BindableProperty.Create(nameof(Margin), typeof(Thickness), typeof(View), default(Thickness));

        public LayoutOptions HorizontalOptions { get => (LayoutOptions)GetValue(HorizontalOptionsProperty); set => SetValue(HorizontalOptionsProperty, value); }
        public LayoutOptions VerticalOptions { get => (LayoutOptions)GetValue(VerticalOptionsProperty); set => SetValue(VerticalOptionsProperty, value); }
        public Thickness Margin { get => (Thickness)GetValue(MarginProperty); set => SetValue(MarginProperty, value); }

        readonly ObservableCollection<IGestureRecognizer> gestureRecognizers = new ObservableCollection<IGestureRecognizer>();

        public View()
        {
            gestureRecognizers.CollectionChanged += (s, e) =>
            {
                foreach (var g in (e.NewItems ?? new ArrayList()).OfType<Element>()) OnChildAdded(g);
                foreach (var g in (e.OldItems ?? new ArrayList()).OfType<Element>()) OnChildRemoved(g);
            };
        }

        public IList<IGestureRecognizer> GestureRecognizers => gestureRecognizers;

        public override IEnumerable<Element> LogicalChildren => gestureRecognizers.OfType<Element>();
    }

    /// <summary>A collection that owns its items: adding sets the item's parent to the owner.</summary>
    public class ElementCollection<T> : ObservableCollection<T>
    {
        readonly Element owner;

        public ElementCollection(Element owner) { this.owner = owner; }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (item is Element e) owner.OnChildAdded(e);
        }

        protected override void SetItem(int index, T item)
        {
            if (this[index] is Element old) owner.OnChildRemoved(old);
            base.SetItem(index, item);
            if (item is Element e) owner.OnChildAdded(e);
        }

        protected override void RemoveItem(int index)
        {
            if (this[index] is Element old) owner.OnChildRemoved(old);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var e in this.OfType<Element>().ToList()) owner.OnChildRemoved(e);
            base.ClearItems();
        }
    }
}

namespace Xamarin.Forms
{
    /// <summary>
    /// Adds nothing here, whereas Xamarin.Forms gives it Title and Icon among other properties.
    /// </summary>
    public class BaseShellItem : NavigableElement { }
}

namespace Xamarin.Forms.PlatformConfiguration.AndroidSpecific
{
    // imported by the app's files; nothing of it is used
    public static class Application { }
}

namespace Xamarin.Forms.PlatformConfiguration.iOSSpecific
{
    // imported by the app's files; nothing of it is used
    public static class Page { }
}
