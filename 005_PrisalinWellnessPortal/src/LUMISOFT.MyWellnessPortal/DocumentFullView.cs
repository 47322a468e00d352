/*
 * Displays a document string in a full-page WebView, with a Close toolbar button that pops the
 * page off the navigation stack.
 */
using System;
using Xamarin.Forms;

namespace LUMISOFT.MyWellnessPortal
{
    public class DocumentFullView : ContentPage
    {
        public DocumentFullView(String src)
        {

            var htmlSource = new HtmlWebViewSource();
            htmlSource.Html = src;


            BackgroundColor = Color.Transparent;

            ToolbarItems.Add(new ToolbarItem()
            {
                Order = ToolbarItemOrder.Primary,
                Text = "Close",
                Command = new Command(() =>
                {
                    // PopAsync is not awaited, so the command returns before the page has finished
                    // closing.
                    Navigation.PopAsync();
                })
            });

            // Assigning a plain string to Source uses the implicit conversion to a URL source, so
            // src is loaded as an address.
            Content = new WebView()
            {
                Source = src
            };



        }
    }
}
