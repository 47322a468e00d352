/*
 * Runs a chat screen. It loads chat rooms and messages from the web API, caches messages in
 * ChatMessagesStorage, builds text, reply and audio messages, uploads media as multipart form data
 * and passes messages to the practice user's chat service. Commands wired in the constructor drive
 * the UI: the Reply/Copy/Delete option list, the editor popup's send and close, camera and
 * attachment action sheets, and an audio-recording popup whose one-second timer fills Minutes and
 * Seconds. ActiveChatRoom must be set by OnOpenChatRoom before any message is created or sent,
 * because both read its IDs. Several paths act on the shared MyWellness.ChatVMStatic instance
 * rather than on this one.
 */
using Prisalin.WellnessPortal.MyHelper;
using Prisalin.WellnessPortal.MyModels;
using Prisalin.WellnessPortal.Templates.MessagingTemplates.Chatting;
using Prisalin.WellnessPortal.MyViews.Chatting;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Syncfusion.ListView.XForms;
using LUMISOFT.MyWellnessPortal;
using Prisalin.WellnessPortal.MyStorage;
using AsyncAwaitBestPractices.MVVM;
using Prisalin.WellnessPortal.Extensions;
using System.ComponentModel;
using Rg.Plugins.Popup.Pages;
using Plugin.AudioRecorder;
using MvvmHelpers;
using Rg.Plugins.Popup.Extensions;
using Newtonsoft.Json;
using Microsoft.AppCenter.Crashes;
using System.Net.Http;

namespace Prisalin.WellnessPortal.MyViewModels
{
    /// <summary>
    /// Preserve(AllMembers = true) stops the Xamarin linker from stripping members that are reached
    /// only through bindings.
    /// </summary>
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public class ChatMessageViewModel : BaseViewModel
    {
        /// <summary>
        /// A new recorder is created on every AudioClicked, so StopAudioClicked and
        /// CancelAudioClicked rely on AudioClicked having run first on the same instance.
        /// </summary>
        AudioRecorderService recorder;
        AudioPlayer player;
        /// <summary>
        /// The recording timer callback returns this flag, so setting it to false ends the timer
        /// after its next tick.
        /// </summary>
        bool isTimerRunning = false;
        public int skip;
        /// <summary>
        /// Set by the Reply option and read by SendClicked to choose between a "Reply" and a "Text"
        /// message. SendClicked and CloseClicked clear it.
        /// </summary>
        bool isReply = false;
        /// <summary>
        /// The message the option popup acts on. Delete and Copy use it directly, and a reply
        /// quotes its Message.
        /// </summary>
        private TeleMessenger selectedChatModel;
        bool isPopupOpen = false;
        bool isAlertShown;

        /// <summary>
        /// Only entries whose MediaType is exactly "Video" or "Audio" are processed, with
        /// case-sensitive matching. Each one is handled in turn, one after another.
        /// </summary>
        public async Task DownloadChatData(IEnumerable<TeleMessenger> teleMessengers)
        {
            foreach (var teleMessenger in teleMessengers.Where(en=>en.MediaType=="Video"||en.MediaType=="Audio"))
            {
                await DownloadChatFileData(teleMessenger);
            }
        }

        /// <summary>
        /// Uploaded is reset to false first and becomes true only when the media file already
        /// exists locally. For example, a message with a FileExtension of ".m4a" is looked up as
        /// &lt;MessageID&gt;.m4a in the Personal folder. If the file is missing, the download is
        /// handed to DownloadHelper. Its DownloadFile call is not awaited here, so Uploaded is
        /// still false when this returns. Messages with a null DocumentExtension are left with
        /// Uploaded false.
        /// </summary>
        public async Task DownloadChatFileData(TeleMessenger teleMessenger)
        {
            teleMessenger.Uploaded = false;
            if (teleMessenger.DocumentExtension!=null)
            {
                // For media messages, DocumentExtension holds a JSON-serialized DataExtension, and
                // its FileExtension supplies the local file suffix.
                DataExtension dataExtension = JsonConvert.DeserializeObject<DataExtension>(teleMessenger.DocumentExtension);
                var  sdcard = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                var videoFilePath = System.IO.Path.Combine(sdcard, teleMessenger.MessageID.ToString() + dataExtension.FileExtension);

                if (!File.Exists(videoFilePath))
                {
                    DownloadHelper downloadHelper = new DownloadHelper(teleMessenger);
                    downloadHelper.DownloadFile();

                }
                else
                {
                    teleMessenger.Uploaded = true;
                }
            }
        }
        /// <summary>
        /// Posts the message as a JSON part together with a video part and a thumbnail part, using
        /// a fresh HttpClient rather than MyWellness.apiClient. Only a 200 response marks the
        /// message uploaded, stores it and forwards it to the chat service, so the other side is
        /// told only after the server has the file. Other status codes leave storage untouched. An
        /// exception is reported to App Center and the message is stored with Uploaded false.
        /// </summary>
        public async Task UploadFile(byte[] videoflie,byte[] thumbfile, TeleMessenger teleMessenger)
        {
            try
            {
                var SharingObject = JsonConvert.SerializeObject(teleMessenger);
                var URI = $"{MyWellness.WebURI}/api/TeleMessengers/UploadChatExtension";
                var content = new MultipartFormDataContent();
                var serailizeobj = JsonConvert.SerializeObject(teleMessenger);
                var jsonfile = new StringContent(serailizeobj, System.Text.Encoding.UTF8, "application/json");
                content.Add(jsonfile);
                // The third argument is the part's file name, so the server receives the video
                // under field "file" with file name "mp4" and the thumbnail under "File" with file
                // name "png".
                content.Add(new ByteArrayContent(videoflie), "file", "mp4");
                content.Add(new ByteArrayContent(thumbfile), "File", "png");
                using (HttpClient apiClient = new HttpClient())
                {
                    var response = await apiClient.PostAsync(URI, content);
                    var ResResult = response;
                    var result = ResResult.Content.ReadAsStringAsync().Result;
                    var success = result;
                    if (ResResult.StatusCode == System.Net.HttpStatusCode.OK)
                    {

                        teleMessenger.Uploaded = true;
                        chatMessagesStorage.InsertOrUpdate(teleMessenger);

                        SendMessageAsync(teleMessenger);
                    }

                }
            }
            catch(Exception ex)
            {
                Crashes.TrackError(ex);
                ChatMessagesStorage messagesStorage = new ChatMessagesStorage();
                teleMessenger.Uploaded = false;
                messagesStorage.InsertOrUpdate(teleMessenger);
            }

        }

        /// <summary>
        /// Single-file variant of the upload, sent through the shared MyWellness.apiClient.
        /// StopAudioClicked uses it for recorded audio. The success and failure handling match
        /// UploadFile: a 200 response stores the message as uploaded and sends it, and an exception
        /// stores it with Uploaded false.
        /// </summary>
        public async Task UpLoadFile(byte[] FilePath, TeleMessenger teleMessenger,string extention)
        {
        
            try
            {
                var SharingObject = JsonConvert.SerializeObject(teleMessenger);
                var URI = $"{MyWellness.WebURI}/api/TeleMessengers/UploadChatExtension";
                var content = new MultipartFormDataContent();
                var serailizeobj = JsonConvert.SerializeObject(teleMessenger);
                var jsonfile = new StringContent(serailizeobj, System.Text.Encoding.UTF8, "application/json");
                content.Add(jsonfile);
                var bytecontent = new ByteArrayContent(FilePath);
                // The leading dot is stripped for the file name, so ".m4a" is sent as "m4a".
                content.Add(bytecontent, "file", extention.TrimStart('.'));
                var response = await MyWellness.apiClient.Post(URI,content);
                var ResResult = response;
                var result = ResResult.Content.ReadAsStringAsync().Result;
                // The body is parsed before the status check, so a body that is not valid JSON
                // throws into the catch block. The message is then stored as not uploaded even
                // when the status was 200.
                var success = JsonConvert.DeserializeObject<TelemessangerResRoot>(result);
                if (ResResult.StatusCode == System.Net.HttpStatusCode.OK)
                {


                    teleMessenger.Uploaded = true;
                    chatMessagesStorage.InsertOrUpdate(teleMessenger);

                    SendMessageAsync(teleMessenger);
                   
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                teleMessenger.Uploaded = false;
                chatMessagesStorage.InsertOrUpdate(teleMessenger);
            }
        }

        /// <summary>
        /// The property setters below raise change notifications through OnPropertyChanged, not
        /// through this event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Holds the three options built in the constructor, which the option popup shows.
        /// </summary>
        ObservableCollection<ChatOption> _listItems = new ObservableCollection<ChatOption>();
        public ObservableCollection<ChatOption> ListItems
        {
            get
            {
                return _listItems;
            }
            set
            {
                _listItems = value;
            }
        }
        public bool IsAlertShown
        {
            get { return isAlertShown; }
            set
            {
                isAlertShown = value;
                this.OnPropertyChanged("IsAlertShown");
            }
        }
        /// <summary>
        /// Two-digit text for the recorder popup. RecordOn's timer writes it, and AudioClicked and
        /// StopRecording reset it to "00".
        /// </summary>
        public string Minutes
        {
            get
            {
                return _minutes;
            }
            set
            {
                _minutes = value;
                this.OnPropertyChanged("Minutes");
            }
        }
        string _seconds;
        string _minutes;

        public string Seconds
        {
            get
            {
                return _seconds;
            }
            set
            {
                _seconds = value;
                this.OnPropertyChanged("Seconds");
            }
        }

        /// <summary>
        /// Numeric counters behind Seconds and Minutes. They are reset at the start of each
        /// recording and advanced only by the timer.
        /// </summary>
        int seconds = 0, minutes = 0;


        public bool IsPopupOpen
        {
            get { return isPopupOpen; }
            set
            {
                isPopupOpen = value;
                this.OnPropertyChanged("IsPopupOpen");
            }
        }


        /// <summary>
        /// Must be set before Delete or Copy runs. CloseClicked clears it.
        /// </summary>
        public TeleMessenger SelectedChatModel
        {
            get { return selectedChatModel; }
            set
            {
                selectedChatModel = value;
                this.OnPropertyChanged("SelectedChatModel");
            }
        }

        public bool IsReply
        {
            get { return isReply; }
            set
            {
                isReply = value;
                this.OnPropertyChanged("IsReply");
            }
        }
        string profileName;

        public string ProfileName
        {
            get { return profileName; }
            set
            {
                profileName = value;
                this.OnPropertyChanged("ProfileName");
            }
        }

        string profileImage;

        public string ProfileImage
        {
            get
            {
                return profileImage;
            }
            set
            {
                profileImage = value;
                this.OnPropertyChanged("ProfileImage");
            }
        }

        string chatMembers;

        public string ChatMembers
        {
            get
            {
                return chatMembers;
            }
            set
            {
                chatMembers = value;
                this.OnPropertyChanged("ChatMembers");
            }
        }


        public int take = 15;

       

        /// <summary>
        /// An ObservableRangeCollection lets AddRange insert many messages with a single change
        /// notification. FilterChatByRoom clears and refills this field on the static instance
        /// without the setter, so bound lists keep the same collection object.
        /// </summary>
        private ObservableRangeCollection<TeleMessenger> chatMessageInfo = new ObservableRangeCollection<TeleMessenger>();

        public ObservableRangeCollection<TeleMessenger> ChatMessageInfo
        {
            get
            {
                return chatMessageInfo;
            }
            set
            {
                chatMessageInfo = value;
                OnPropertyChanged(nameof(ChatMessageInfo));
            }
        }
        private ObservableCollection<View_ChatMember> chatRooms = new ObservableCollection<View_ChatMember>();

       


        ChatOption selectedChatOption;

        public ChatOption SelectedChatOption
        {
            get
            {
                return selectedChatOption;
            }
            set
            {
                selectedChatOption = value;
                OnPropertyChanged(nameof(SelectedChatOption));
            }
        }

        string newMessage;

        public string NewMessage
        {
            get
            {
                return newMessage;
            }
            set
            {
                newMessage = value;
                OnPropertyChanged(nameof(NewMessage));
            }
        }

        public IAsyncCommand<object> CancelAudioCommand { get; set; }
        public IAsyncCommand<object> StopAudioCommand { get; set; }
        public IAsyncCommand<object> AudioCommand { get; set; }
        public IAsyncCommand<object> CloseCommand { get; set; }
        public IAsyncCommand<object> SelectOptionCommand { get; set; }
        public IAsyncCommand<object> MoveDownCommand { get; set; }
        public IAsyncCommand<object> TapCommand { get; set; }
        public IAsyncCommand<object> ItemSelectedCommand { get; set; }
        public IAsyncCommand<object> ShowCamera { get; set; }
        public IAsyncCommand<object> SendAttachment { get; set; }
        public IAsyncCommand<object> SendCommand { get; set; }
        public IAsyncCommand<object> BackCommand { get; set; }
        /// <summary>
        /// Shared storage instance for this view model. Some methods create their own
        /// ChatMessagesStorage instead.
        /// </summary>
        private ChatMessagesStorage chatMessagesStorage = new ChatMessagesStorage();
        /// <summary>
        /// Builds the option list and binds every command to its handler. The option names must
        /// match the cases in SelectOptionClicked's switch.
        /// </summary>
        public ChatMessageViewModel()
        {
            ObservableCollection<ChatOption> chatOptions = new ObservableCollection<ChatOption>();
            // The middle argument is the OptionName that SelectOptionClicked switches on.
            chatOptions.Add(new ChatOption("\xE810", "Reply", "\xE810"));
            chatOptions.Add(new ChatOption("\xE80D", "Copy", "\xE80D"));
            chatOptions.Add(new ChatOption("\xE7B8", "Delete", "\xE7B8"));
            ListItems = chatOptions;
            SelectOptionCommand = new AsyncCommand<object>(SelectOptionClicked);
            TapCommand = new AsyncCommand<object>(TapCommandClick);
            ItemSelectedCommand = new AsyncCommand<object>(OnOpenChatRoom);
            ShowCamera = new AsyncCommand<object>(CameraClicked);
            SendAttachment = new AsyncCommand<object>(AttachmentClicked);
            SendCommand = new AsyncCommand<object>(SendClicked);
            BackCommand = new AsyncCommand<object>(BackButtonClicked);
            MoveDownCommand = new AsyncCommand<object>(MoveDownClicked);
            CloseCommand = new AsyncCommand<object>(CloseClicked);
            AudioCommand = new AsyncCommand<object>(AudioClicked);
            StopAudioCommand = new AsyncCommand<object>(StopAudioClicked);
            CancelAudioCommand = new AsyncCommand<object>(CancelAudioClicked);
        }

        /// <summary>
        /// Does nothing if the file is missing. Otherwise it reads the bytes through the platform
        /// ISaveAndLoad service, gives the document a new DocumentId and delegates the upload to
        /// the patient view model's UpLoadFile.
        /// </summary>
        public async Task UploadMedia(DocumentsSchema docFile)
        {
            if (File.Exists(docFile.Path))
            {

                var imagebyte = await DependencyService.Get<ISaveAndLoad>().GetBinary(docFile.Path);
                docFile.DocumentId = Guid.NewGuid();
                HttpResponseMessage response1 = await MyWellness.VMPatientStatic.UpLoadFile(null, imagebyte, docFile);
                if (response1 != null)
                {
                    var ResResult = response1.StatusCode;
                }
            }
        }

        public ObservableCollection<View_ChatMember> ChatRooms
        {
            get
            {
                return chatRooms;
            }
            set
            {
                chatRooms = value;
                this.OnPropertyChanged("ChatRooms");
            }
        }

        /// <summary>
        /// Fetches the rooms for one practice and replaces ChatRooms with a new collection, so the
        /// setter notifies bindings. IsBusy is cleared on both the success and the failure path. A
        /// null deserialization result makes the ObservableCollection constructor throw, and that
        /// exception is caught and reported.
        /// </summary>
        public async Task LoadChatRoom(long PracticeID)
        {
            try
            {
                IsBusy = true;
                var res = await MyWellness.apiClient.GetAsync($"{MyWellness.WebURI}/api/View_ChatMember/GetChatRoom?PracticeID={PracticeID}");
                var stream = await res.Content.ReadAsStreamAsync();
                var chatRoomList = Utilities.DeserializeJsonFromStream<List<View_ChatMember>>(stream);
                ChatRooms = new ObservableCollection<View_ChatMember>(chatRoomList);
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Crashes.TrackError(ex);
            }
        }

        public ContentPage NavigationalView { get; set; }

        async Task TapCommandClick(object obj)
        {
        }

        /// <summary>
        /// Fills the static instance's message list for one room, trying local storage before the
        /// network. If any cached message matches the room, it returns true without a request.
        /// Otherwise it fetches, and the fetched messages are already cached by
        /// LoadChatRoomMessages. If the fetch fails, it returns null, the Where call throws, and
        /// the method returns false.
        /// </summary>
        public async Task<bool> FilterChatByRoom(long ChatRoomID)
        {
            try
            {
                ChatMessagesStorage chatMessagesStorage = new ChatMessagesStorage();
                // All stored messages are read and then filtered in memory by ChatRoomID.
                var messages = chatMessagesStorage.ReadAllItems().Where(en => en.ChatRoomID == ChatRoomID);
                MyWellness.ChatVMStatic.chatMessageInfo.Clear();
                MyWellness.ChatVMStatic.chatMessageInfo.AddRange(messages);

                if (MyWellness.ChatVMStatic.chatMessageInfo.Count > 0)
                {
                    return await Task.FromResult(true);
                }
                var res = await LoadChatRoomMessages(ChatRoomID);
                MyWellness.ChatVMStatic.chatMessageInfo.AddRange(res.Where(en => en.ChatRoomID == ChatRoomID));

                return await Task.FromResult(true);
            }
            catch (Exception)
            {
                return await Task.FromResult(false);
            }
        }
        public bool CanScoll { get; set; }

        /// <summary>
        /// Deletion is soft: the MediaType becomes "Deleted" and the record is saved again. A
        /// "Refresh" message carrying "RefreshList" is broadcast so the view reloads, and the
        /// changed record is then sent through the chat service so the other participant sees the
        /// deletion.
        /// </summary>
        public async Task DeleteMessage(TeleMessenger teleMessenger)
        {
            teleMessenger.MediaType = "Deleted";
            ChatMessagesStorage chatMessagesStorage = new ChatMessagesStorage();
           
            chatMessagesStorage.InsertOrUpdate(teleMessenger);
            MessagingCenter.Send<string>("RefreshList", "Refresh");
            await SendMessageAsync(teleMessenger);

        }
        public double Messages { get; set; }
        /// <summary>
        /// A non-null argument replaces the current option. With a null argument the previously
        /// chosen option is used, and if there is none the method returns at once. CanScoll is
        /// false while the option runs. Reply only sets IsReply and notifies the view; the reply
        /// itself is built later in SendClicked. Delete and Copy dereference SelectedChatModel, so
        /// a null selection throws out of this method. The option is cleared at the end, so each
        /// run needs a fresh choice.
        /// </summary>
        public async Task SelectOptionClicked(object obj)
        {
            if (obj != null)
            {
                selectedChatOption = obj as ChatOption;
            }
            
            if (selectedChatOption == null)
            {

                return;
            }
            CanScoll = false;
            switch (SelectedChatOption.OptionName)
            {
                case "Delete":
                    await DeleteMessage(SelectedChatModel);
                    break;
                case "Reply":
                    IsReply = true;
                    MessagingCenter.Send<string>("Reply", "Refresh");
                    break;
                case "Copy":
                    await Xamarin.Essentials.Clipboard.SetTextAsync(SelectedChatModel.Message);
                    MessagingCenter.Send<string>("Copy", "Refresh");
                    break;
                default:
                    break;
            }
            CanScoll = true;
            selectedChatOption = null;
        }

        private void CopyCommandClicked(object obj)
        {
           

        }

        /// <summary>
        /// The ChatRoomID argument is not part of the request. It asks for every message since the
        /// start of yesterday, with the date formatted as MM/dd/yyyy. It caches each result locally
        /// and returns the whole list for the caller to filter. It returns null when the request or
        /// parsing fails.
        /// </summary>
        public async Task<List<TeleMessenger>> LoadChatRoomMessages(long ChatRoomID)
        {
            try
            {
                var res = await MyWellness.apiClient.GetAsync($"{MyWellness.WebURI}/api/TeleMessengers/GetTelemassegesByTime?dateTime=" + DateTime.Now.Date.AddDays(-1).ToString("MM/dd/yyyy"));
                var stream = await res.Content.ReadAsStreamAsync();
                var ChatRes = Utilities.DeserializeJsonFromStream<List<TeleMessenger>>(stream);
                // A null response body is treated as an empty list for caching. The null is still
                // returned to the caller.
                foreach (var item in ChatRes ?? new List<TeleMessenger>())
                {
                    chatMessagesStorage.InsertOrUpdate(item);
                }
                return ChatRes;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                return null;
            }
        }

        public View_ChatMember ActiveChatRoom { get; set; }
        /// <summary>
        /// Expects Syncfusion ItemTappedEventArgs whose ItemData is a View_ChatMember, and sets
        /// ActiveChatRoom on this instance. Only rooms whose RoleName is "PATIENT" load messages
        /// before navigating to ChatRoomFeeds. Any other room opens a ChatingRoom for "PATIENT"
        /// without loading messages.
        /// </summary>
        async Task OnOpenChatRoom(object obj)
        {
            MyWellness.ChatVMStatic.CanScoll = true;
            ActiveChatRoom = (obj as Syncfusion.ListView.XForms.ItemTappedEventArgs).ItemData as View_ChatMember;
            if (ActiveChatRoom.RoleName== "PATIENT")
            {
                await FilterChatByRoom(ActiveChatRoom.ChatRoomID);
                await Application.Current.MainPage.Navigation.PushAsync(new ChatRoomFeeds() { });
            }
            else
            {
                await Application.Current.MainPage.Navigation.PushAsync(new ChatingRoom("PATIENT"));



            }
        }

        /// <summary>
        /// Cancel or dismissing the sheet falls through to default and does nothing. Exceptions
        /// from the sheet or the capture are swallowed.
        /// </summary>
        async Task CameraClicked(object obj)
        {
            
            try
            {
               
                var action = await Application.Current.MainPage.DisplayActionSheet("Select action?", "Cancel", null, "Capture Picture", "Capture Video");
               
                switch (action)
                {
                    case "Capture Picture":
                        await ChatMedicaManager.CapturePicture(obj as ContentView);
                        break;
                    case "Capture Video":
                        await ChatMedicaManager.CaptureVideo();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// The work is posted to the main thread, so this returns before the user picks an option.
        /// Failures inside the posted block show a "Camera Not Available" alert. The outer catch
        /// only sees errors raised while posting the work.
        /// </summary>
        async Task AttachmentClicked(object obj)
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () => {
                    try
                    {

                    var action = await Application.Current.MainPage.DisplayActionSheet("Select action?", "Cancel", null, "Add Picture", "Add Video");
                    
                    switch (action)
                    {
                        case "Add Picture":
                            await ChatMedicaManager.AddPicture(obj as ContentView);
                            break;
                        case "Add Video":
                            await ChatMedicaManager.AddVideo();
                            break;
                        default:
                            break;
                    };
                    }
                    catch (Exception)
                    {
                        await Application.Current.MainPage.DisplayAlert("Error", "Camera Not Available", "OK");
                    }
                });
            }
            catch (Exception)
            {
                Application.Current.MainPage.DisplayAlert("Error", "Camera Not Available", "OK");
            }

        }



        /// <summary>
        /// Only persists the message. It does not add it to ChatMessageInfo or send it.
        /// </summary>
        async Task CreateMessage(TeleMessenger teleMessenger)
        {
            chatMessagesStorage.InsertOrUpdate(teleMessenger);
        }

        /// <summary>
        /// Builds a message without storing it or adding it to the list. ActiveChatRoom.ExternalID
        /// must have a value, and the provider token Id must parse as a long; otherwise this
        /// throws.
        /// </summary>
        TeleMessenger CreateFileMessage(string type)
        {
            TeleMessenger teleMessenger = new TeleMessenger
            {
                MediaType = type,
                Message = NewMessage,
                MessageID = Guid.NewGuid(),
                Dated = DateTime.Now,
                SenderID = long.Parse(MyWellness._ProviderAuthTokenDetail.Id),
                ReceiverID = ActiveChatRoom.ExternalID.Value,
                IsRead = false,
                ChatRoomID = ActiveChatRoom.ChatRoomID,
                DocumentExtension=null
        };
            return teleMessenger;
        }
        /// <summary>
        /// Builds, and for some types stores, a new message from NewMessage. For a reply, Message
        /// holds the quoted original and DocumentExtension holds the new text. For example,
        /// answering "Yes" to "Are you coming?" gives Message "Are you coming?" and a DataExtension
        /// JSON whose Message is "Yes". Only Text, Reply, Video and Audio messages are saved and
        /// added to ChatMessageInfo here; any other type is only returned.
        /// </summary>
        TeleMessenger CreateMessage(string type)
        {
            TeleMessenger teleMessenger = new TeleMessenger
            {
                MediaType = type,
                Message = NewMessage,
                MessageID = Guid.NewGuid(),
                Dated = DateTime.Now,
                SenderID = long.Parse(MyWellness._ProviderAuthTokenDetail.Id),
                ReceiverID = ActiveChatRoom.ExternalID.Value,
                IsRead = false,
                ChatRoomID = ActiveChatRoom.ChatRoomID,
                DocumentExtension=null

            };
            if (type == "Reply")
            {
                teleMessenger.Message = SelectedChatModel.Message;
                var dataExtension = new DataExtension()
                {
                    Message = NewMessage
                };
                teleMessenger.DocumentExtension = JsonConvert.SerializeObject(dataExtension);
            }

            if (type == "Text"||type=="Reply" || type == "Video" || type=="Audio")
            {
                chatMessagesStorage.InsertOrUpdate(teleMessenger);
                ChatMessageInfo.Add(teleMessenger);
            }
            return teleMessenger;

        }

        /// <summary>
        /// Expects the popup's ContentView, which contains an Editor named "ChatEditor". The popup
        /// is closed first, and a blank or whitespace-only message then sends nothing.
        /// CreateMessage stores the message and shows it in the list before SendMessageAsync is
        /// started. The text is cleared on the main thread afterwards.
        /// </summary>
        async Task SendClicked(object obj)
        {
            var contentView = obj as ContentView;
            var DialogView = contentView.Parent as ChatEditorDialog;
            var editor = contentView.FindByName("ChatEditor") as Editor;

            await Rg.Plugins.Popup.Extensions.NavigationExtension.PopPopupAsync(Application.Current.MainPage.Navigation);
            CanScoll = true;
                
            if (!string.IsNullOrWhiteSpace(NewMessage))
            {
                if (IsReply)
                {
                    SendMessageAsync(CreateMessage("Reply"));
                    IsReply = false;
                }
                else
                {
                    SendMessageAsync(CreateMessage("Text"));
                }
                Device.BeginInvokeOnMainThread(() =>
                {
                    var prevMessage = NewMessage;
                    NewMessage = null;
                    editor.Text = string.Empty;
                });
            }
        }

        /// <summary>
        /// Routes through the practice user's chat service, keyed by this instance's
        /// ActiveChatRoom.PracticeID as a string.
        /// </summary>
        async Task SendMessageAsync(TeleMessenger teleMessenger)
        {
            await MyWellness.VMPracticeUserStatic.ChatService.SendTeleMessageAsync(teleMessenger, ActiveChatRoom.PracticeID.ToString());
        }

        /// <summary>
        /// Expects the page itself as the command parameter and pops it from that page's own
        /// navigation stack.
        /// </summary>
        async Task BackButtonClicked(object obj)
        {
            var page = obj as ContentPage;
            await page.Navigation.PopAsync();
        }

        /// <summary>
        /// Asks the view, through a "Refresh" message carrying "MoveDown", to scroll to the newest
        /// message.
        /// </summary>
        async Task MoveDownClicked(object obj)
        {
            MessagingCenter.Send<string>("MoveDown", "Refresh");
        }

        /// <summary>
        /// Does nothing if the recorder is already recording. Each tick increments seconds and then
        /// formats it on the main thread: 9 becomes "09" and 10 stays "10". On the tick that
        /// reaches 60, Seconds briefly becomes "60", then minutes increments, Minutes becomes "01"
        /// and Seconds "00" in the same call, so the popup shows 01:00. The second await waits for
        /// the recording itself, so this method completes only when recording ends. That happens
        /// through StopRecording, the 15-second cap or 2 seconds of silence.
        /// </summary>
        async Task RecordOn()
        {
            if (!recorder.IsRecording)
            {
                seconds = 0;
                minutes = 0;
                Minutes = "00";
                isTimerRunning = true;
                Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                {
                    seconds++;
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (seconds.ToString().Length == 1)
                        {
                            Seconds = "0"+seconds.ToString();
                        }
                        else
                        {
                            Seconds = seconds.ToString();
                        }
                        if (seconds == 60)
                        {
                            minutes++;
                            seconds = 0;
                            if (minutes.ToString().Length == 1)
                            {
                                Minutes = "0"+minutes.ToString();
                            }
                            else
                            {
                                Minutes = minutes.ToString();
                            }
                            
                            Seconds = "00";
                           
                        }
                    });

                  
                    // Returning false from a Device.StartTimer callback stops the timer, so
                    // StopRecording ends the ticking by clearing the flag.
                    return isTimerRunning;
                });
                var audioRecordTask = await recorder.StartRecording();
                await audioRecordTask;
            }
        }

        /// <summary>
        /// Stops only the on-screen timer and resets its text. Callers stop the recorder
        /// separately.
        /// </summary>
        void StopRecording()
        {
            isTimerRunning = false;
            Seconds = "00";
            Minutes = "00";
        }

        /// <summary>
        /// Ends the recording and closes the popup without creating a message.
        /// </summary>
        async Task CancelAudioClicked(object obj)
        {
            var view = obj as PopupPage;
            StopRecording();
            await recorder.StopRecording();
            await Rg.Plugins.Popup.Extensions.NavigationExtension.PopPopupAsync(Application.Current.MainPage.Navigation);
        }

        /// <summary>
        /// Turns the finished recording into an "Audio" message. The file extension comes from the
        /// recorder's path. Uploaded is set before the upload, and UpLoadFile sets it back to false
        /// on an exception. A null path makes ReadAllBytes throw into the empty catch, so no
        /// message is created and the popup is not closed.
        /// </summary>
        private async Task StopAudioClicked(object obj)
        {
            var view = obj as PopupPage;
            StopRecording();
            await recorder.StopRecording();
            try
            {
                var audioFilePath = recorder.GetAudioFilePath();
                if (audioFilePath != null)
                {
                    StopRecording();
                }
                ChatMessagesStorage chatMessagesStorage1 = new ChatMessagesStorage();
                var fileByte = File.ReadAllBytes(audioFilePath);
                var MessageId = Guid.NewGuid();
                var dataExtension = new DataExtension()
                {
                    FileExtension = Path.GetExtension(audioFilePath)
                };
                TeleMessenger chatModel = new TeleMessenger()
                {
                    MediaType = "Audio",
                    Message = null,
                    Uploaded = true,
                    MessageID = MessageId,
                    Dated = DateTime.Now,
                    SenderID = long.Parse(MyWellness._ProviderAuthTokenDetail.Id),
                    ReceiverID = MyWellness.ChatVMStatic.ActiveChatRoom.ExternalID.Value,
                    IsRead = false,
                    ChatRoomID = MyWellness.ChatVMStatic.ActiveChatRoom.ChatRoomID,
                    DocumentExtension = JsonConvert.SerializeObject(dataExtension)
                };
                // SaveDocument receives the recorded bytes and the file extension.
                await chatModel.SaveDocument(fileByte, dataExtension.FileExtension);
                chatModel.Uploaded = true;
                // Adding to the bound collection, storing, closing the popup and starting the
                // upload all happen on the main thread, in that order.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    MyWellness.ChatVMStatic.ChatMessageInfo.Add(chatModel);
                    chatMessagesStorage1.InsertOrUpdate(chatModel);
                    await Rg.Plugins.Popup.Extensions.NavigationExtension.PopPopupAsync(Application.Current.MainPage.Navigation);
                    // Uploads through the static instance. Once the upload succeeds, UpLoadFile
                    // also sends the message through the chat service.
                    await MyWellness.ChatVMStatic.UpLoadFile(fileByte, chatModel, dataExtension.FileExtension).ConfigureAwait(false);
                });


            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Sets up a new recorder that stops by itself after 15 seconds in total or 2 seconds of
        /// silence. The popup is bound to MyWellness.ChatVMStatic, so its timer text and its Stop
        /// and Cancel commands come from that instance. The timer text is reset before the popup
        /// opens, and recording starts only after it is shown.
        /// </summary>
        private async Task AudioClicked(object obj)
        {
            recorder = new AudioRecorderService
            {
                StopRecordingAfterTimeout = true,
                TotalAudioTimeout = TimeSpan.FromSeconds(15),
                AudioSilenceTimeout = TimeSpan.FromSeconds(2)
            };
            player = new AudioPlayer();
            var audioview = new AudioRecorderView() { BindingContext = MyWellness.ChatVMStatic };
            Minutes = "00";
            Seconds = "00";
             await Application.Current.MainPage.Navigation.PushPopupAsync(audioview);
            await RecordOn();
        }

        /// <summary>
        /// Leaves reply mode and drops the selected message before closing the top popup. Unlike
        /// SendClicked, it does not clear NewMessage.
        /// </summary>
        async Task CloseClicked(object obj)
        {
            var contentView = obj as ContentView;
            var DialogView = contentView.Parent as ChatEditorDialog;
            var editor = contentView.FindByName("ChatEditor") as Editor;
             IsReply = false;
            SelectedChatModel = null;
            await Application.Current.MainPage.Navigation.PopPopupAsync();
        }
    }

}
