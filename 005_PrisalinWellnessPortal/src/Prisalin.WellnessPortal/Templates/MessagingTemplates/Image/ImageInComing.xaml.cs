/*
 * View cell for an image message: tapping the image pushes a viewer page, built from the image
 * source and the bound TeleMessenger, onto the main page's navigation stack.
 */
using FFImageLoading.Transformations;
using Prisalin.WellnessPortal.MyControls;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;

namespace Prisalin.WellnessPortal.Templates.MessagingTemplates.Image
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ImageInComing : ViewCell
	{
		async void OpenImage_OnTapped(object sender, EventArgs e)
		{
			try
			{
				// A sender that is not a View throws here, and the empty catch turns such a tap
				// into a no-op.
				var msg = (sender as View).BindingContext as TeleMessenger;
				if (sender is CustomCachedImage img)
				{
					var stackLayout = new LUMISOFT.MyWellnessPortal.DocumnetViewer(img.Source, msg);
					await Application.Current.MainPage.Navigation.PushAsync(stackLayout);
				}
			}
			catch { }
		}

		public ImageInComing()
		{
			InitializeComponent();
		}
	}
}
