using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using LUMISOFT.MyWellnessPortal;
using Prisalin.WellnessPortal.MyViews.Chatting;
using Prisalin.WellnessPortal.MyViews.Chatting.Selectors;
using Prisalin.WellnessPortal.Templates.MessagingTemplates.Deleted;
using Prisalin.WellnessPortal.Templates.MessagingTemplates.Image;
using Prisalin.WellnessPortal.Templates.MessagingTemplates.Text;
using Prisalin.WellnessPortal.Templates.MessagingTemplates.TextReply;
using Xamarin.Forms;
using Xunit;

namespace WellnessPortal.Tests
{
    // The tele-messenger. The provider is the app; the nurse, the second party, is the
    // app's own hub client (ElvoTra.ChatService) on her own token: two apps in one process would share MyWellness.
    [Collection("App")]
    public class ChatTests : IClassFixture<PortalFixture>
    {
        readonly PortalFixture portal;

        public ChatTests(PortalFixture portal) { this.portal = portal; }

        /// <summary>
        /// Icon buttons carry one icon-font character as their text, so they are found by that
        /// character.
        /// </summary>
        static string Glyph(int code) => char.ConvertFromUtf32(code);

        /// <summary>The provider's app in the chat room of patient Maria Lopez.</summary>
        Prisalin.Host.Driver ProviderInTheRoom()
        {
            var app = portal.EnterAs("nhc247", "drhale", "Provider#123");
            app.Tap("Tele Messenger");
            Assert.IsType<ChatingRoom>(app.Page);
            app.Tap("Maria Lopez");
            Assert.IsType<ChatRoomFeeds>(app.Page);
            return app;
        }

        /// <summary>The nurse's hub client: what reaches her, as the app's own client receives it.</summary>
        (ElvoTra.ChatService Hub, BlockingCollection<TeleMessenger> Received) Nurse()
        {
            var token = portal.Server.Store.NewSession("nurse1", "nurse", 0, 502, 11).Token;
            var hub = new ElvoTra.ChatService();
            hub.Init(token, portal.Server.BaseUrl);
            // The handler is added after connecting. Nothing is sent to her until later steps, so
            // nothing is missed.
            hub.ConnectAsync().Wait();
            var received = new BlockingCollection<TeleMessenger>();
            hub.OnReceivedTeleMessage += (s, e) => received.Add(e.TeleMessenger);
            return (hub, received);
        }

        /// <summary>
        /// Up to 50 tries, 100 ms apart (about 5 s). Each try first runs one turn of the app loop
        /// so hub messages get applied. Returns null on timeout, which callers assert against.
        /// </summary>
        static T Eventually<T>(Prisalin.Host.Driver app, Func<T> look) where T : class
        {
            for (var i = 0; i < 50; i++)
            {
                app.Do(() => { });
                var found = look();
                if (found != null)
                    return found;
                Thread.Sleep(100);
            }
            return null;
        }

        /// <summary>
        /// Waits up to 10 s per message and drops unwanted ones, such as leftovers of earlier
        /// steps, for good. Throws if the wanted one never comes.
        /// </summary>
        static TeleMessenger Next(BlockingCollection<TeleMessenger> received, Func<TeleMessenger, bool> wanted)
        {
            while (received.TryTake(out var message, 10000))
                if (wanted(message))
                    return message;
            throw new TimeoutException("the message did not arrive");
        }

        /// <summary>
        /// Asks the app's own selector which cell a message gets and builds that cell.
        /// </summary>
        static Type CellOf(Prisalin.Host.Driver app, TeleMessenger message) =>
            new MessageDataTemplateSelector().SelectTemplate(message, null).CreateContent().GetType();

        /// <summary>
        /// Round-trips through Newtonsoft so the row has the JSON shape the app sends, then turns
        /// it into a System.Text.Json node for the store.
        /// </summary>
        void ServerHolds(TeleMessenger message) =>
            portal.Server.Store.Insert("TeleMessengers", (System.Text.Json.Nodes.JsonObject)System.Text.Json.Nodes.JsonNode.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(message)));

        /// <summary>
        /// Files are fetched by message id and extension, with FileType image for every kind.
        /// </summary>
        byte[] ChatFile(TeleMessenger message, string ext) =>
            new HttpClient().GetByteArrayAsync($"{portal.Server.BaseUrl}/api/TeleMessengers/ChatDoc?Fileid={message.MessageID}&Extension={ext}&FileType=image").Result;

        [Fact]
        public void TextPictureAudioAndVideo_GoBothWaysThroughTheHub_TheRoomShowsItsOwnMessages()
        {
            // the server holds a message of this room and one of the provider room: a new install shows this room's only
            ServerHolds(new TeleMessenger { MessageID = Guid.NewGuid(), MediaType = "Text", Message = "Maria slept well", SenderID = 502, ReceiverID = 1001, ChatRoomID = 1, Dated = DateTime.Now });
            // Room 2 is the other room: this message must not show here.
            ServerHolds(new TeleMessenger { MessageID = Guid.NewGuid(), MediaType = "Text", Message = "Staff meeting moved to 3 PM", SenderID = 502, ReceiverID = 501, ChatRoomID = 2, Dated = DateTime.Now });
            var app = ProviderInTheRoom();
            Assert.Contains("Maria slept well", app.Render());
            Assert.DoesNotContain("Staff meeting moved to 3 PM", app.Render());
            var (nurse, received) = Nurse();

            // the provider writes: the editor dialog, Send
            app.Tap("Type here");
            app.Type("ChatEditor", "Please check Maria's blood pressure");
            app.Tap(Glyph(0xE71F));
            // The provider's messages go out as sender 501 to receiver 1001.
            Assert.True(received.TryTake(out var text, 10000));
            Assert.Equal("Please check Maria's blood pressure", text.Message);
            Assert.Equal(501, text.SenderID);
            Assert.Equal(1001, text.ReceiverID);

            // the nurse answers: it arrives in the provider's feed as an incoming text
            nurse.SendTeleMessageAsync(new TeleMessenger { MessageID = Guid.NewGuid(), MediaType = "Text", Message = "128/82, steady", SenderID = 502, ReceiverID = 1001, ChatRoomID = 1, Dated = DateTime.Now }, "11").Wait();
            var answer = Eventually(app, () => MyWellness.ChatVMStatic.ChatMessageInfo.FirstOrDefault(m => m.Message == "128/82, steady"));
            Assert.NotNull(answer);
            Assert.Equal(typeof(TextDataIncoming), CellOf(app, answer));
            Assert.Contains("128/82, steady", app.Render());

            // a picture: attach → gallery → caption → send; the nurse gets the message and downloads the file
            var picture = Path.Combine(PortalFixture.NewFolder(), "bp-chart.png");
            // The bytes are arbitrary filler. The download must return them exactly.
            File.WriteAllBytes(picture, new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3, 4 });
            // The next gallery pick returns this file.
            Plugin.Media.MediaHost.NextFilePath = picture;
            app.Tap(Glyph(0xE820));
            app.Answer("Add Picture");
            app.Type("ChatEditor", "today's chart");
            app.Tap(Glyph(0xE71F));
            Assert.IsType<ChatRoomFeeds>(app.Page);
            // The progress ring must be gone from the rendered feed.
            Assert.DoesNotContain("CustomContentCircularProgressBar", app.Render());   // the picture's ring goes once it is shown
            var image = Next(received, m => m.MediaType == "Image");
            Assert.Equal("today's chart", image.Message);   // the caption goes with the picture
            var ext = Newtonsoft.Json.JsonConvert.DeserializeObject<DataExtension>(image.DocumentExtension).FileExtension;
            Assert.Equal(File.ReadAllBytes(picture), ChatFile(image, ext));

            // an audio message: the microphone, then stop/send; the nurse gets the recording
            app.Tap(Glyph(0xE806));
            app.Tap("SfButton [2]");
            Assert.IsType<ChatRoomFeeds>(app.Page);
            // The recording is found by its .wav extension, and its media type is checked
            // separately.
            var audio = Next(received, m => m.DocumentExtension != null && m.DocumentExtension.Contains(".wav"));
            Assert.Equal("Audio", audio.MediaType);
            // A WAV file starts with RIFF.
            Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(ChatFile(audio, ".wav"), 0, 4));

            // a video from the gallery: the nurse gets the video and its thumbnail
            var clip = Path.Combine(PortalFixture.NewFolder(), "walk.mp4");
            File.WriteAllBytes(clip, new byte[] { 0, 0, 0, 0x18, 0x66, 0x74, 0x79, 0x70, 5, 6, 7, 8 });
            Plugin.Media.MediaHost.NextFilePath = clip;
            app.Tap(Glyph(0xE820));
            app.Answer("Add Video");
            var video = Next(received, m => m.MediaType == "Video");
            Assert.Equal(File.ReadAllBytes(clip), ChatFile(video, ".mp4"));
            // The thumbnail must be a PNG.
            Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, ChatFile(video, ".png").Take(4));
            app.Back(); // leaves the room

            // opened again, from the device's store: still this room's messages only
            app.Tap("Maria Lopez");
            Assert.Contains("128/82, steady", app.Render());
            // One message per file: the upload must not add a second row.
            foreach (var type in new[] { "Image", "Audio", "Video" })   // one message a file, not one more for its upload
                Assert.Single(MyWellness.ChatVMStatic.ChatMessageInfo, m => m.MediaType == type);
            Assert.DoesNotContain("Staff meeting moved to 3 PM", app.Render());
            app.Back();
            nurse.DisconnectAsync().Wait();
        }

        [Fact]
        public void ReplyThenDelete_TheCellsFollowTheMessage()
        {
            var app = ProviderInTheRoom();
            var (nurse, received) = Nurse();
            app.Tap("Type here");
            app.Type("ChatEditor", "Lab results are in");
            app.Tap(Glyph(0xE71F));
            Assert.True(received.TryTake(out var first, 10000));
            // The app's own copy of the sent message, matched by MessageID.
            var mine = MyWellness.ChatVMStatic.ChatMessageInfo.Single(m => m.MessageID == first.MessageID);
            Assert.Equal(typeof(TextDataOutGoing), CellOf(app, mine));

            // swipe → Reply: the editor opens on the message; the reply is sent once, the next message is plain again
            app.Swipe("Lab results are in");
            app.Tap(Glyph(0xE810));
            app.Type("ChatEditor", "All normal");
            app.Tap(Glyph(0xE71F));
            var reply = Next(received, m => m.MediaType == "Reply");
            Assert.Equal("Lab results are in", reply.Message);
            Assert.Equal(typeof(TextReplayOutGoing), CellOf(app, reply));
            // The reply flag clears after one send.
            Assert.False(MyWellness.ChatVMStatic.IsReply);

            // swipe → Delete: the cell turns into the deleted one; the server and the other side learn it
            app.Swipe("Lab results are in");
            app.Tap(Glyph(0xE7B8));
            // The same object now selects the deleted cell, so the app changed the message in
            // place.
            Assert.Equal(typeof(MessageDeletedOutGoing), CellOf(app, mine));
            Assert.Contains("This message was deleted.", app.Render());
            Next(received, m => m.MediaType == "Deleted" && m.MessageID == first.MessageID);
            // The store field name is lowercase.
            Assert.Equal("Deleted", PortalServer.J.Str(portal.Server.Store.Get("TeleMessengers", first.MessageID.ToString()), "mediatype"));
            // Sender 502 is not the provider, so these cells are the incoming kinds.
            Assert.Equal(typeof(MessageDeletedInComing), CellOf(app, new TeleMessenger { MediaType = "Deleted", SenderID = 502 }));
            Assert.Equal(typeof(ImageInComing), CellOf(app, new TeleMessenger { MediaType = "Image", SenderID = 502 }));
            app.Back(); // leaves the room
            nurse.DisconnectAsync().Wait();
        }
    }
}
