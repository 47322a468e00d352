/*
 * Page showing a document with playback buttons. The constructor binds the page to the document,
 * stores the path and adds a Close toolbar item. The play/pause handler animates its button,
 * toggles IsPlaying and swaps the button image to match.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System.IO;

namespace LUMISOFT.MyWellnessPortal
{
	public partial class DicomPlayer : global::Xamarin.Forms.ContentPage
	{
		private int frames;
		private string Path;
		private MemoryStream ms;
		private ImageSource imgSource;
		private byte[] byteArray;
    

        async void OnFirst(object sender, EventArgs args)
        {
        }
        async void OnRewind(object sender, EventArgs args)
        {
            // Shrinks the button slightly for 100 ms, then restores it over 150 ms; awaiting each
            // step keeps the two animations in order.
            await BtnRewind.ScaleTo(0.99, 100, Easing.CubicInOut);
            await BtnRewind.ScaleTo(1, 150, Easing.CubicIn);
        }

        async void OnPlayPause(object sender, EventArgs args)
        {
            await BtnPlayPause.ScaleTo(0.99, 100, Easing.CubicInOut);
            await BtnPlayPause.ScaleTo(1, 150, Easing.CubicIn);
            // IsPlaying starts true from the constructor, so the first tap sets it false and shows
            // the play image.
            if (IsPlaying)
            {
                IsPlaying = false;
                BtnPlayPause.Source = "PlayButton";
            }
            else
            {
                PlayFiles();
                IsPlaying = true;
                BtnPlayPause.Source = "PauseButton";
            }
        }
        async void OnForward(object sender, EventArgs args)
        {

        }
        async void OnLast(object sender, EventArgs args)
        {

        }

        public bool IsPlaying { get; set; }

        public DicomPlayer(string path, DocumentsSchema doc)
        {
            InitializeComponent();
            BindingContext = doc;
            IsPlaying = true;
            Path = path;

            Xamarin.Forms.ToolbarItem tbiProfile = new Xamarin.Forms.ToolbarItem();
            tbiProfile.Text = "Close";
            // Close pops this page off the navigation stack.
            tbiProfile.Command = new Command(async () =>
            {
                await Navigation.PopAsync();
            });
            this.ToolbarItems.Add(tbiProfile);

        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
        }
        
        private void PlayFiles()
        { 
           
        }
    }
}
