/*
 * Captures and picks chat media for the active chat room. The two video paths (record or pick)
 * read the clip into bytes, build a thumbnail and create a video TeleMessenger from the signed-in
 * provider to the active room. They store both files locally, then on the main thread add the
 * message to the chat list, persist it and start the upload. The two photo paths only obtain an
 * image and open ImageEditor with its file path. GenerateThumbImage is a standalone frame grabber
 * that returns PNG bytes or null.
 */
using System;
using System.IO;
using Android.Graphics;
using Android.Media;
using LUMISOFT.MyWellnessPortal;
using Prisalin.WellnessPortal.Extensions;
using Prisalin.WellnessPortal.MyControls.Visual;
using Prisalin.WellnessPortal.MyStorage;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;
using Application = Xamarin.Forms.Application;

namespace Prisalin.WellnessPortal
{
    public static class ChatMedicaManager
    {
        public static async System.Threading.Tasks.Task CaptureVideo()
        {
            await CrossMedia.Current.Initialize();

            if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
            {
                await Application.Current.MainPage.DisplayAlert("No Camera", ":( No camera available.", "OK");
                return;
            }

            // The clip is saved to the album under a fixed directory and name. A null result means
            // no video was taken, and the method stops.
            var filetoReturn = await CrossMedia.Current.TakeVideoAsync(new StoreVideoOptions()
            {
                Quality = VideoQuality.Medium,
                SaveToAlbum = true,
                Directory = "Sample",
                Name = "test.mp4"
            });
            MediaFile file = filetoReturn;

            if (file == null)
                return;

            byte[] ThumbFile = null;
            // Utilities fills ThumbFile through the ref argument; 1 is passed as the frame time.
            Utilities.GenerateThumbImage(file.Path, 1, ref ThumbFile);

            byte[] VideoFile = Utilities.ReadFully(file.GetStream());
            
            string AttachmentExt = ".mp4";
            string ThumbExt = ".png";

            Guid newID = Guid.NewGuid();
            // This needs a signed-in provider whose token Id parses as a long, and an active chat
            // room with ExternalID set. Otherwise long.Parse or .Value throws before anything is
            // saved.
            TeleMessenger chatModel = new TeleMessenger()
            {
                MediaType = "Video",
                Message = null,
                MessageID = newID,
                Dated = DateTime.Now,
                SenderID = long.Parse(MyWellness._ProviderAuthTokenDetail.Id),
                ReceiverID = MyWellness.ChatVMStatic.ActiveChatRoom.ExternalID.Value,
                IsRead = false,
                Uploaded = true,
                ChatRoomID = MyWellness.ChatVMStatic.ActiveChatRoom.ChatRoomID,
            };

            DataExtension extension = new DataExtension()
            {
                ThumbExtension = ".png",
                FileExtension = ".mp4",
            };
            // The thumbnail and file extensions are stored on the message as one JSON string.
            chatModel.DocumentExtension = JsonConvert.SerializeObject(extension);
            // The thumbnail is saved before the video, both keyed by the same message, so the
            // local copies exist before the message is shown or uploaded.
            await Utilities.SaveDocument(chatModel, ThumbFile, ThumbExt);
            await Utilities.SaveDocument(chatModel, VideoFile, AttachmentExt);

            // The chat list change, the database write and the start of the upload run on the main
            // thread, after both local saves have finished.
            Device.BeginInvokeOnMainThread(async () =>
            {
                chatModel.Uploaded = true;
                MyWellness.ChatVMStatic.ChatMessageInfo.Add(chatModel);

                ChatMessagesStorage chatDB = new ChatMessagesStorage();
                chatDB.InsertOrUpdate(chatModel);

                // The upload task is not awaited, so both the lambda and the caller finish before
                // the upload completes.
                MyWellness.ChatVMStatic.UploadFile(VideoFile, ThumbFile, chatModel).ConfigureAwait(false);
            });
        }

        public static async System.Threading.Tasks.Task CapturePicture(ContentView view)
        {
            await CrossMedia.Current.Initialize();

            if (!CrossMedia.Current.IsTakePhotoSupported)
            {
                await Application.Current.MainPage.DisplayAlert("Photos Not Supported", ":( Permission not granted to photos.", "OK");
                return;
            }
            MediaFile file = null;

            // Any exception from the camera is swallowed and leaves file null, so it ends the
            // method the same way a cancelled shot does.
            try { 
                file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions()
                {
                    CompressionQuality = 80,
                    PhotoSize = PhotoSize.Medium,
                });
            }
            catch (Exception)
            {
            }
            if (file == null)
                return;

             // Nothing is sent from here; the photo goes to ImageEditor by its path, shown modally
             // over the given view's navigation.
             await view.Navigation.PushModalAsync(new ImageEditor(file.Path));            
        }

        public static async System.Threading.Tasks.Task AddPicture(ContentView view)
        {
            await CrossMedia.Current.Initialize();

            if (!CrossMedia.Current.IsPickPhotoSupported)
            {
                await Application.Current.MainPage.DisplayAlert("Photos Not Supported", ":( Permission not granted to photos.", "OK");
                return;
            }

            // Unlike the camera path, image rotation is turned off here.
            MediaFile file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions()
            {
                RotateImage = false,
                CompressionQuality = 80,
                PhotoSize = PhotoSize.Medium,
            });
            if (file == null)
                return;
            await view.Navigation.PushModalAsync(new ImageEditor(file.Path));

        }

        public static async System.Threading.Tasks.Task AddVideo()
        {
            // The photos permission is checked first. If it is not granted, a rationale alert may
            // be shown and the permission requested, and the result replaces the status.
            var storagePermission = await CrossPermissions.Current.CheckPermissionStatusAsync<PhotosPermission>();
            if (storagePermission != PermissionStatus.Granted)
            {
                if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Photos))
                {
                    await Application.Current.MainPage.DisplayAlert("Photos Permission", MyWellness.AppName + " would like to access Photos.", "OK");
                }

                // Request permission
                var results = await CrossPermissions.Current.RequestPermissionAsync<PhotosPermission>();

                storagePermission = results;
            }

            // When the permission is still not granted, the method ends without any message.
            if (storagePermission == PermissionStatus.Granted)
            {
                await CrossMedia.Current.Initialize();

                if (!CrossMedia.Current.IsPickVideoSupported)
                {
                    await Application.Current.MainPage.DisplayAlert("Photos Not Supported", ":( Permission not granted to photos.", "OK");
                    return;
                }

                var filetoReturn = await CrossMedia.Current.PickVideoAsync();

                MediaFile file = filetoReturn;

                if (file == null)
                    return;

                byte[] ThumbFile = null;
                Utilities.GenerateThumbImage(file.Path, 1, ref ThumbFile);

                byte[] VideoFile = Utilities.ReadFully(file.GetStream());

                string AttachmentExt = ".mp4";
                string ThumbExt = ".png";

                Guid newID = Guid.NewGuid();
                // Same message shape as CaptureVideo; the upload below is likewise started without
                // being awaited.
                TeleMessenger chatModel = new TeleMessenger()
                {
                    MediaType = "Video",
                    Message = null,
                    MessageID = newID,
                    Dated = DateTime.Now,
                    SenderID = long.Parse(MyWellness._ProviderAuthTokenDetail.Id),
                    ReceiverID = MyWellness.ChatVMStatic.ActiveChatRoom.ExternalID.Value,
                    IsRead = false,
                    ChatRoomID = MyWellness.ChatVMStatic.ActiveChatRoom.ChatRoomID,
                    Uploaded = true,
                };

                DataExtension extension = new DataExtension()
                {
                    ThumbExtension = ".png",
                    FileExtension = ".mp4",
                };
                chatModel.DocumentExtension = JsonConvert.SerializeObject(extension);
                await Utilities.SaveDocument(chatModel, ThumbFile, ThumbExt);
                await Utilities.SaveDocument(chatModel, VideoFile, AttachmentExt);

                Device.BeginInvokeOnMainThread(async () =>
                {
                    MyWellness.ChatVMStatic.ChatMessageInfo.Add(chatModel);

                    ChatMessagesStorage chatDB = new ChatMessagesStorage();
                    chatDB.InsertOrUpdate(chatModel);

                    MyWellness.ChatVMStatic.UploadFile(VideoFile, ThumbFile, chatModel);
                });
            }
        }

        /// <summary>
        /// Generates the thumb image.
        /// </summary>
        /// <returns>The thumb image.</returns>
        /// <param name="url">URL.</param>
        /// <param name="usecond">Usecond.</param>
        public static byte[] GenerateThumbImage(string url, long usecond)
        {
            // Android's GetFrameAtTime takes its time in microseconds, so usecond 1 asks for the
            // frame nearest the start. The frame is PNG-encoded, where the quality argument 0 has
            // no effect because PNG is lossless. A missing frame or any exception, such as an
            // unreadable path, yields null.
            try
            {
                MediaMetadataRetriever media = new MediaMetadataRetriever();

                media.SetDataSource(url);

                Bitmap bmp = media.GetFrameAtTime(usecond);
                if (bmp != null)
                {
                    MemoryStream s = new MemoryStream();
                    bmp.Compress(Bitmap.CompressFormat.Png, 0, s);
                    byte[] byteArray = s.ToArray();
                    return byteArray;
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
