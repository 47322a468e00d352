/*
 * Shows a patient-education description translated into the patient's language. The constructor
 * picks the title and language code from the selected patient and the known language list, falling
 * back to English, shows a spinner, then starts LoadData without waiting. LoadData later replaces
 * the spinner with a scrolling label of the translated text, or with an error label.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewSummaryResourceNativeLanguage : ContentPage
    {
        /// <summary>
        /// LoadData fills this label and places it inside the ScrollView, after the constructor has
        /// returned.
        /// </summary>
        readonly Label TranslationLabel = new Label { VerticalOptions = LayoutOptions.FillAndExpand };
        readonly WebView webview;
        public ViewSummaryResourceNativeLanguage(string Description, string Language)
        {
            try
            {
                // A patient with no language name gets English, whatever Language was passed in.
                if (MyWellness.VMPatientStatic.SelectedPatient.LanguageName == null)
                {
                    Title = "English";
                    if (Device.RuntimePlatform == "iOS")
                    {
                        Icon = "map.png";
                    }
                    Language = "en";
                }
                else
                {
                    // The requested code is kept only if it is in the known language list; an
                    // unlisted code such as "xx" falls back to English below.
                    var LanguageMatch = from en in MyWellness.VMPatientEducationalResourceStatic.Languages
                                        where en.LanguageCode == Language
                                        select en;
                    if (LanguageMatch.Any())
                    {
                        Title = MyWellness.VMPatientStatic.SelectedPatient.LanguageName;
                        if (Device.RuntimePlatform == "iOS")
                        {
                            Icon = "map.png";
                        }
                        // The match was filtered on this same code, so Language keeps its value;
                        // for example, "es" stays "es".
                        Language = LanguageMatch.FirstOrDefault().LanguageCode;
                    }
                    else
                    {
                        if (Device.RuntimePlatform == "iOS")
                        {
                            Icon = "map.png";
                        }
                        Title = "English";
                        Language = "en";
                    }
                }

                // The spinner stays until LoadData sets Content.
                Content = new ActivityIndicator { IsRunning = true, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center };
                Label TranslationLabel = new Label()
                {
                    BackgroundColor = Color.White,
                    FontSize = 8,
                };
                LoadData(Description, Language);
            }
            catch (Exception e)
            {
            }
        }//End Method
        /// <summary>
        /// The constructor cannot await this async void method; a failed translation call is caught
        /// here and shows "No Resource Found" in place of the spinner.
        /// </summary>
        public async void LoadData(string Description, string Language)
        {

            try
            {
                var Client = new HttpClient();
                var Translation = await MyWellness.VMPatientEducationalResourceStatic.GetNativeLanguageResource(Language, Description);
                TranslationLabel.Text = Translation.Translation;
                TranslationLabel.Style = Device.Styles.CaptionStyle;
                ScrollView scroll = new ScrollView() { Padding = 2, HorizontalOptions = LayoutOptions.Fill };


                scroll.Content = TranslationLabel;

                Content = scroll;



            }
            catch (Exception e)
            {
                Content = new Label { Text = "No Resource Found" };

            }
        }//End Method
    }//End Class
}//End NameSpace
