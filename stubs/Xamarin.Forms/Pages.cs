// Stand-in for Xamarin.Forms Application, pages and navigation: MainPage, navigation and modal stacks that fire
// OnAppearing/OnDisappearing, toolbar items, and alerts/action sheets that wait for the host's answer (HostBridge).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public interface INavigation
    {
        IReadOnlyList<Page> ModalStack { get; }
        IReadOnlyList<Page> NavigationStack { get; }
        Task PushAsync(Page page);
        Task PushAsync(Page page, bool animated);
        Task<Page> PopAsync();
        Task PushModalAsync(Page page);
        Task<Page> PopModalAsync();
    }

    public class Application : Element, IResourcesProvider
    {
        static Application current;
        Page mainPage;
        ResourceDictionary resources = new ResourceDictionary();
        internal readonly List<Page> Modals = new List<Page>();

        public Application()
        {
            Current = this;
        }

        public static Application Current
        {
            get => current;
            set => current = value;
        }

        public Page MainPage
        {
            get => mainPage;
            set
            {
                var old = mainPage;
                if (old == value)
                    return;
                old?.SendDisappearing();
                OnChildRemoved(old);
                mainPage = value;
                OnChildAdded(value);
                OnPropertyChanged(nameof(MainPage));
                value?.SendAppearing();
            }
        }

        public bool IsResourcesCreated => true;
        public ResourceDictionary Resources { get => resources; set => resources = value; }

        public override IEnumerable<Element> LogicalChildren => mainPage == null ? Enumerable.Empty<Element>() : new Element[] { mainPage };

        /// <summary>
        /// Only OnStart is ever reached here, through SendStart, and nothing calls OnSleep or
        /// OnResume, which Xamarin.Forms calls when the app goes to and comes back from the
        /// background.
        /// </summary>
        protected virtual void OnStart() { }
        protected virtual void OnSleep() { }
        protected virtual void OnResume() { }

        internal void SendStart() => OnStart();

        /// <summary>The page the user sees: the top modal page, else the main page's current page.</summary>
        public Page CurrentPage => Modals.LastOrDefault() ?? Page.Visible(mainPage);

        internal static INavigation ModalNavigation { get; } = new NavigationProxy(null);
    }

    public class Page : VisualElement, IPageController
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Page), null);
        public static readonly BindableProperty IconImageSourceProperty = BindableProperty.Create(nameof(IconImageSource), typeof(ImageSource), typeof(Page), null);
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Page), default(Thickness));
        public static readonly BindableProperty BackgroundImageSourceProperty = BindableProperty.Create(nameof(BackgroundImageSource), typeof(ImageSource), typeof(Page), null);

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public ImageSource IconImageSource { get => (ImageSource)GetValue(IconImageSourceProperty); set => SetValue(IconImageSourceProperty, value); }
        public FileImageSource Icon { get => IconImageSource as FileImageSource; set => IconImageSource = value; }
        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
        public ImageSource BackgroundImageSource { get => (ImageSource)GetValue(BackgroundImageSourceProperty); set => SetValue(BackgroundImageSourceProperty, value); }

        readonly ElementCollection<ToolbarItem> toolbarItems;

        public Page()
        {
            toolbarItems = new ElementCollection<ToolbarItem>(this);
        }

        public IList<ToolbarItem> ToolbarItems => toolbarItems;

        public event EventHandler Appearing;
        public event EventHandler Disappearing;

        public bool IsAppearing { get; private set; }

        protected virtual void OnAppearing() { }
        protected virtual void OnDisappearing() { }
        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.Concat(toolbarItems);

        internal virtual void SendAppearing()
        {
            if (IsAppearing)
                return;
            IsAppearing = true;
            OnAppearing();
            Appearing?.Invoke(this, EventArgs.Empty);
        }

        internal virtual void SendDisappearing()
        {
            if (!IsAppearing)
                return;
            IsAppearing = false;
            OnDisappearing();
            Disappearing?.Invoke(this, EventArgs.Empty);
        }

        internal static Page Visible(Page page)
        {
            while (true)
            {
                switch (page)
                {
                    case NavigationPage navigation: page = navigation.CurrentPage; break;
                    case IMultiPage multi when multi.CurrentChild != null: page = multi.CurrentChild; break;
                    default: return page;
                }
            }
        }

        public Task DisplayAlert(string title, string message, string cancel) => HostBridge.Inform(title, message, cancel);

        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel) => HostBridge.Ask(title, message, accept, cancel);

        public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons) =>
            HostBridge.ActionSheet(title, cancel, destruction, buttons);

    }

    public interface IPageController { }

    public interface IMultiPage
    {
        Page CurrentChild { get; }
    }

    public class TemplatedPage : Page { }

    [ContentProperty("Content")]
    public class ContentPage : TemplatedPage
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentPage), null,
            propertyChanged: (b, o, n) => { ((Element)b).OnChildRemoved((Element)o); ((Element)b).OnChildAdded((Element)n); });

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }

        public override IEnumerable<Element> LogicalChildren => Content == null ? base.LogicalChildren : base.LogicalChildren.Concat(new Element[] { Content });
    }

    public class NavigationPage : Page
    {
        public static readonly BindableProperty HasNavigationBarProperty = BindableProperty.CreateAttached("HasNavigationBar", typeof(bool), typeof(NavigationPage), true);
        public static readonly BindableProperty HasBackButtonProperty = BindableProperty.CreateAttached("HasBackButton", typeof(bool), typeof(NavigationPage), true);
        public static readonly BindableProperty BackButtonTitleProperty = BindableProperty.CreateAttached("BackButtonTitle", typeof(string), typeof(NavigationPage), null);
        public static readonly BindableProperty TitleViewProperty = BindableProperty.CreateAttached("TitleView", typeof(View), typeof(NavigationPage), null);

        internal readonly List<Page> Stack = new List<Page>();
        internal readonly NavigationProxy NavigationProxy;

        public NavigationPage()
        {
            NavigationProxy = new NavigationProxy(this);
        }

        public NavigationPage(Page root) : this()
        {
            Stack.Add(root);
            OnChildAdded(root);
        }

        public Page CurrentPage => Stack.LastOrDefault();

        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.Concat(Stack);

        internal override void SendAppearing()
        {
            base.SendAppearing();
            CurrentPage?.SendAppearing();
        }

        internal override void SendDisappearing()
        {
            CurrentPage?.SendDisappearing();
            base.SendDisappearing();
        }

        public static void SetHasNavigationBar(BindableObject page, bool value) => page.SetValue(HasNavigationBarProperty, value);
        public static void SetHasBackButton(Page page, bool value) => page.SetValue(HasBackButtonProperty, value);
        public static void SetBackButtonTitle(BindableObject page, string value) => page.SetValue(BackButtonTitleProperty, value);
    }

    /// <summary>The navigation of a NavigationPage's stack (or, with no NavigationPage, the application's modal stack).</summary>
    internal sealed class NavigationProxy : INavigation
    {
        readonly NavigationPage owner;

        public NavigationProxy(NavigationPage owner) { this.owner = owner; }

        static Application App => Application.Current ?? throw new InvalidOperationException("No Application");

        public IReadOnlyList<Page> ModalStack => App.Modals.ToList();

        public IReadOnlyList<Page> NavigationStack => owner == null ? new List<Page>() : owner.Stack.ToList();

        bool Shown => owner != null && owner.IsAppearing && !App.Modals.Any(m => !IsInside(owner, m));

        static bool IsInside(Element element, Element container)
        {
            for (var e = element; e != null; e = e.Parent)
                if (e == container) return true;
            return false;
        }

        public Task PushAsync(Page page) => PushAsync(page, true);

        public Task PushAsync(Page page, bool animated)
        {
            // Without a NavigationPage this falls back to a modal push, whereas Xamarin.Forms on
            // Android throws InvalidOperationException and asks for a NavigationPage.
            if (owner == null)
                return PushModalAsync(page);
            var shown = Shown;
            var top = owner.CurrentPage;
            if (shown) top?.SendDisappearing();
            owner.Stack.Add(page);
            owner.OnChildAdded(page);
            if (shown) page.SendAppearing();
            return Task.CompletedTask;
        }

        public Task<Page> PopAsync()
        {
            // Without a NavigationPage this pops the modal stack, whereas Xamarin.Forms on Android
            // throws InvalidOperationException here.
            if (owner == null)
                return PopModalAsync();
            if (owner.Stack.Count <= 1)
                return Task.FromResult<Page>(null);
            var shown = Shown;
            var page = owner.CurrentPage;
            if (shown) page.SendDisappearing();
            owner.Stack.Remove(page);
            owner.OnChildRemoved(page);
            if (shown) owner.CurrentPage.SendAppearing();
            return Task.FromResult(page);
        }

        public Task PushModalAsync(Page page)
        {
            var app = App;
            app.CurrentPage?.SendDisappearing();
            app.Modals.Add(page);
            page.Parent = app;
            page.SendAppearing();
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync()
        {
            var app = App;
            var page = app.Modals.LastOrDefault();
            if (page == null)
                return Task.FromResult<Page>(null);
            page.SendDisappearing();
            app.Modals.Remove(page);
            page.Parent = null;
            app.CurrentPage?.SendAppearing();
            return Task.FromResult(page);
        }

    }

    public abstract class MultiPage<T> : Page, IMultiPage where T : Page
    {
        readonly ElementCollection<T> children;
        T currentPage;

        protected MultiPage()
        {
            children = new ElementCollection<T>(this);
            children.CollectionChanged += (s, e) =>
            {
                if (currentPage == null && children.Count > 0)
                    CurrentPage = children[0];
            };
        }

        public IList<T> Children => children;

        public T CurrentPage
        {
            get => currentPage;
            set
            {
                if (currentPage == value)
                    return;
                var appearing = IsAppearing;
                if (appearing) currentPage?.SendDisappearing();
                currentPage = value;
                OnPropertyChanged(nameof(CurrentPage));
                if (appearing) currentPage?.SendAppearing();
            }
        }

        Page IMultiPage.CurrentChild => currentPage;

        public override IEnumerable<Element> LogicalChildren => base.LogicalChildren.Concat(children);

        internal override void SendAppearing()
        {
            base.SendAppearing();
            currentPage?.SendAppearing();
        }

        internal override void SendDisappearing()
        {
            currentPage?.SendDisappearing();
            base.SendDisappearing();
        }
    }

    [ContentProperty("Children")]
    public class TabbedPage : MultiPage<Page>
    {
    }
}
