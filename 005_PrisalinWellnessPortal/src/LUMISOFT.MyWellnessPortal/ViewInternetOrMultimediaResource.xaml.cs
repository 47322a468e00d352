/*
 * Plays the selected educational resource as an Android video: the page title comes from its
 * description, and a native VideoView loaded from its URL is added to sl.
 */
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace LUMISOFT.MyWellnessPortal
{
	public partial class ViewInternetOrMultimediaResource : ContentPage
	{
		public ViewInternetOrMultimediaResource()
		{
			InitializeComponent();
			Load();
		}

		public void Load()
		{
			var currentResource = MyWellness.VMPatientEducationalResourceStatic.SelectedPatientEducation;
			Title = currentResource.Description;
			var video = new VideoView(Forms.Context);
			var uri = Android.Net.Uri.Parse(currentResource.URL);
			video.SetVideoURI(uri);
			video.Start();

			// ToView wraps the native view for the Forms layout.
			sl.Children.Add(video.ToView());
		}
	}
}
