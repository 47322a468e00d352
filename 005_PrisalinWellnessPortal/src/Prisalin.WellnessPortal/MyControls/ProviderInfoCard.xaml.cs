/*
 * Content view that shows a header name and a list of strings, both as bindable properties. Both
 * properties default to null.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Prisalin.WellnessPortal.MyControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProviderInfoCard : ContentView
    {
        public static readonly BindableProperty HeaderNameProperty = BindableProperty.Create
            ("HeaderName", typeof(string), typeof(ProviderInfoCard), null);

        public static readonly BindableProperty ItemsProperty = BindableProperty.Create
            ("Items", typeof(IEnumerable<string>), typeof(ProviderInfoCard), null);

        public ProviderInfoCard()
        {
            InitializeComponent();
            // Pointing the binding context at the card itself makes its XAML bindings resolve
            // against HeaderName and Items.
            BindingContext = this;
        }

        public string HeaderName
        {
            get => (string)GetValue(HeaderNameProperty);
            set => SetValue(HeaderNameProperty, value);
        }

        /// <summary>
        /// Any enumerable of strings is accepted as it is.
        /// </summary>
        public IEnumerable<string> Items
        {
            get => (IEnumerable<string>)GetValue(ItemsProperty);
            set => SetValue(ItemsProperty, value);
        }
    }
}
