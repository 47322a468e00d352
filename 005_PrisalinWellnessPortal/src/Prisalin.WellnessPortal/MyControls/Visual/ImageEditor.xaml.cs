/*
 * Lets the user annotate an image and add a caption on a modal page, then posts the result as an
 * image message in the active chat room. The constructor sets up the editor's toolbar and save
 * event. Save_Clicked starts the editor's save. The ImageSaved handler then reads the saved file,
 * builds the message, stores the document, records the message, closes the page and uploads the
 * bytes.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Prisalin.WellnessPortal.Extensions;
using Prisalin.WellnessPortal.MyStorage;
using Newtonsoft.Json;
using Syncfusion.SfImageEditor.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using static Xamarin.Forms.BindableObject;
using static Xamarin.Forms.BindingBase;
using static Xamarin.Forms.Binding;
using static Xamarin.Forms.View;
using Xamarin.Forms.Xaml.Diagnostics;

namespace Prisalin.WellnessPortal.MyControls.Visual {
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class ImageEditor : ContentPage {
		public ImageEditor ()
		{
		}
		/// <summary>
		/// Path becomes FilePath, whose extension later becomes the message's file extension.
		/// </summary>
		public ImageEditor (string Path,bool View=false)
		{
			InitializeComponent ();
			FilePath = Path;
			BindingContext = this;
			// The handler below finds this item by its Text, so both "Cancel" strings must match.
			ImageViewer.ToolbarSettings.ToolbarItems.Insert (0, new HeaderToolbarItem { Text = "Cancel" });
			// With the editor's own text and save items hidden, saving starts only through
			// Save_Clicked.
			ImageViewer.SetToolbarItemVisibility ("text,save", false);
			ImageViewer.ImageSaved += ImageViewer_ImageSaved;
			ImageViewer.ToolbarSettings.ToolbarItemSelected += ToolbarSettings_ToolbarItemSelected;
		}
		public static readonly BindableProperty FilePathProperty = BindableProperty.Create ("FilePath", typeof (string), typeof (ImageEditor), null, BindingMode.TwoWay, propertyChanged: null);
		public string FilePath {
			get { return (string)GetValue (FilePathProperty); }
			set { SetValue (FilePathProperty, value); }
		}
		void ToolbarSettings_ToolbarItemSelected (object sender, ToolbarItemSelectedEventArgs e)
		{
			var selectedItem = e.ToolbarItem;

			if (selectedItem.Text == "Cancel") {

				Navigation.PopModalAsync ();

			}
		}
		void Save_Clicked (object sender, EventArgs e)
		{
			ChatEditor.Unfocus ();
			// Saving runs asynchronously, and its output file location arrives through ImageSaved.
			ImageViewer.Save (null, new Size ());
		}
		async void ImageViewer_ImageSaved (object sender, ImageSavedEventArgs args)
		{
			// Disabling the page blocks repeat input while the save runs; the page is then popped
			// instead of re-enabled.
			IsEnabled = false;

			ChatMessagesStorage chatMessagesStorage = new ChatMessagesStorage ();
			var bytes = File.ReadAllBytes (args.Location);
			var id = Guid.NewGuid ();
			// A FilePath such as "pic.jpg" gives ".jpg", which is stored as JSON in
			// DocumentExtension.
			var dt = new DataExtension () { FileExtension = Path.GetExtension (FilePath)};
			TeleMessenger chatModel = new TeleMessenger () { MediaType = "Image", Message = ChatEditor.Text, MessageID = id, Dated = DateTime.Now, SenderID = System.Int64.Parse (LUMISOFT.MyWellnessPortal.MyWellness._ProviderAuthTokenDetail.Id), ReceiverID = ((long) LUMISOFT.MyWellnessPortal.MyWellness.ChatVMStatic.ActiveChatRoom.ExternalID ), IsRead = false, ChatRoomID = LUMISOFT.MyWellnessPortal.MyWellness.ChatVMStatic.ActiveChatRoom.ChatRoomID, DocumentExtension = JsonConvert.SerializeObject (dt) };

			await Utilities.SaveDocument (chatModel, bytes,dt.FileExtension);
			Device.BeginInvokeOnMainThread (async () => {

				chatModel.Uploaded = true;
				LUMISOFT.MyWellnessPortal.MyWellness.ChatVMStatic.ChatMessageInfo.Add (chatModel);
				chatMessagesStorage.InsertOrUpdate (chatModel);
				await Navigation.PopModalAsync ();

				// The upload starts only after the message is listed, stored and the page is
				// closed.
				await LUMISOFT.MyWellnessPortal.MyWellness.ChatVMStatic.UpLoadFile (bytes, chatModel, dt.FileExtension).ConfigureAwait (false);
			});
		}
	}
}
