/*
 * Code-behind for a header view: HeaderText passes straight through to the label's Text, the
 * constructor sizes the header and label by device idiom, and a tap recognizer is attached to the
 * image.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HeaderWithClose : ContentView
    {
        public string HeaderText
        {
            get
            {
                return HeaderLabel.Text;
            }
            set
            {
                HeaderLabel.Text = value;
            }
        }

        public string Title { get; set; }
        public HeaderWithClose()
        {
            InitializeComponent();
         // Tablets get a 75-unit-high header with size-30 text; phones and every other idiom get
         // 45 and 15.
         if(Device.Idiom == TargetIdiom.Tablet)
            {
                HIC.HeightRequest = 75;
                HeaderLabel.FontSize = 30;

            }
            else
            {
                HeaderLabel.FontSize = 15;
                HIC.HeightRequest = 45;
            }
            var imgTap = new TapGestureRecognizer();
            imgTap.Tapped += (s, e) =>
            {
            };
            Img.GestureRecognizers.Add(imgTap);
        }
    }
}
