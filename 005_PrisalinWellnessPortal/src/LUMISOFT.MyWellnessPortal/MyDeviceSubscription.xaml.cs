/*
 * Hosts device subscription screens. The parameterless constructor binds to the shared devices
 * view model. The url constructor instead loads the given address in a WebView for sign-in and
 * adds a Cancel item that pops the page.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Prisalin.WellnessPortal.MyControls.Visual;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;

namespace LUMISOFT.MyWellnessPortal
{
    /// <summary>
    /// Class Name: MyDeviceSubscription
    /// Summary: device subscriptions module. handles device authentication by showing the device website in webview
    /// </summary>
    public partial class MyDeviceSubscription : ContentPage
    {
        public MyDeviceSubscription()
        {
            InitializeComponent();
            base.BindingContext = MyWellness.VMMyDevicesStatic;
        }

        /// <summary>
        /// Used for device sign-in; this constructor does not set a binding context.
        /// </summary>
        public MyDeviceSubscription(string url)
        {
            InitializeComponent();
            SubscriptionWebView.Navigated += SubscriptionWebView_Navigated;
            Title = "Sign in";
            ToolbarItem toolbar = new ToolbarItem
            {
                Text = "Cancel",
                Command = new Command(async () =>
                {
                    await base.Navigation.PopAsync();
                })
            };
            // Any exception from setting the source is swallowed, so the page still opens and the
            // Cancel item is still added.
            try
            {
                SubscriptionWebView.Source = url;
            }
            catch (Exception)
            {
            }
            ToolbarItems.Add(toolbar);
        }

        /// <summary>
        /// Attached only by the url constructor; it has no body, so finished navigations trigger
        /// nothing.
        /// </summary>
        private void SubscriptionWebView_Navigated(object sender, WebNavigatedEventArgs e)
        {
        }
    }
}
