using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewSummaryResource : ContentPage
    {
        /// <summary>The health-topics search service (NLM).</summary>
        public static string NLMURI { get; set; } = "https://wsearch.nlm.nih.gov";

        public ViewSummaryResource(string code, string type, string language, string Description)
        {
            // The spinner stays on screen until LoadNLM replaces Content. The constructor does not
            // await it, so the page opens while the request runs.
            Content = new ActivityIndicator { IsRunning = true, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center };
            // Get the HTML data and parse it then assign it to the Content Label for the Web View
            LoadNLM(type, Description);
        }
        public ViewSummaryResource(string Description)
        {
            NavigationPage.SetBackButtonTitle(this, "Done");
            Title = Description;
            Content = new ActivityIndicator { IsRunning = true, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center };
            // Get the HTML data and parse it then assign it to the Content Label for the Web View
            LoadNLM(Description);
        }//End Constructor
        /// <summary>
        /// A null type skips the request and shows the not-found label instead.
        /// </summary>
        public async Task LoadNLM(string type, string Description)
        {
            try
            {
                Title = "English";
                // The icon is set only on iOS.
                if (Device.RuntimePlatform == "iOS")
                {
                    Icon = "Web.png";
                }
                // They select the type of data to get back      
                if (type != null)
                {
                    //So we create an url 
                    var Url = NLMURI + "/ws/query?db=healthTopics&term=" + Uri.EscapeDataString(Description ?? "");
                    //set Client Http object
                    var Client = new HttpClient();
                    // A failed request or parse lands in the catch below, which leaves the spinner
                    // as the page content.
                    var data = await Client.GetStringAsync(Url);
                    var StrinVal = ParseHTML(data);
                    var webview = new WebView { Source = new HtmlWebViewSource { Html = StrinVal } };
                    Content = webview;
                }
                else
                {
                    Content = new Label { Text = "No Resource Found" };
                }
            }
            catch (Exception e)
            {
            }
        }//End Method
        public async Task LoadNLM(string Description)
        {

            try
            {
                //So we create an url 
                var Url = NLMURI + "/ws/query?db=healthTopics&term=" + Uri.EscapeDataString(Description ?? "");
                //set Client Http object
                var Client = new HttpClient();
                // Here a failed request or parse swaps in the not-found label.
                var data = await Client.GetStringAsync(Url);
                var StrinVal = ParseHTML(data);
                var webview = new WebView { Source = new HtmlWebViewSource { Html = StrinVal } };
                Content = webview;

                Title = Description;
            }

            catch (Exception e)
            {
                Content = new Label { Text = "No Resource Found" };

            }
        }//End Method
        /// <summary>
        /// Each content element under every document element becomes its own paragraph, in document
        /// order. With no content elements the result is just
        /// "&lt;html&gt;&lt;body&gt;&lt;/body&gt;&lt;/html&gt;". XDocument.Parse runs outside the
        /// try, so malformed XML throws to the caller.
        /// </summary>
        public string ParseHTML(string data)
        {
            string OriginalInput = "";
            //Sting Builder of HTML that we make
            //The Web View will render this as HTML
            string CleanedInput = "<html><body>";
            string Cleaned = "";
            string header = "";
            string link = "";
            // Parse the document 
            var doc = XDocument.Parse(data);
            string linkTest = "";
            string headerTest = "";


            // An error partway through keeps the paragraphs already added.
            try
            {
                foreach (var document in doc.Descendants("document"))
                {
                    //L Looge the descendent content 
                    foreach (var content in document.Descendants("content"))
                    {

                        // Value joins the element's descendant text and drops any tags inside it.
                        CleanedInput += "<p>" + content.Value + "</p>";


                    }//End for each content
                }//End foreach
            }// End try
            catch
            {
            }

            CleanedInput += "</body></html>";

            return CleanedInput;
        }//End Method
    }//End Class
}//End Namespace
