// Stand-in for Frozen Mountain IceLink/WebSync (commercial video SDK, not served) and the sample's Chat.WebSync4.Context
// the app used to drive it: no media. The promises resolve at once. Joining and leaving a meeting go through the
// WebSync server's relay (ServerUrl + /websync, a WebSocket): each side is told when a peer joins or leaves.
using System;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace FM
{
    /// <summary>A promise of a value (IceLink's Future): continuations run when it resolves or fails.</summary>
    public class Future<T>
    {
        bool done;
        T value;
        Exception error;

        public static Future<T> Resolved(T value) => new Future<T> { done = true, value = value };

        public Future<R> Then<R>(Func<T, Future<R>> resolve, Action<Exception> reject = null)
        {
            if (!done)
                return new Future<R>();
            if (error != null)
            {
                reject?.Invoke(error);
                return new Future<R> { done = true, error = error };
            }
            try
            {
                return resolve(value);
            }
            catch (Exception e)
            {
                reject?.Invoke(e);
                return new Future<R> { done = true, error = e };
            }
        }

        public Future<T> Fail(Action<Exception> reject)
        {
            if (done && error != null)
                reject(error);
            return this;
        }
    }
}

namespace FM.IceLink
{
    // imported by the app's files; the calls go through Chat.WebSync4.Context
    public class LocalMedia { }
}

namespace FM.WebSync
{
    // imported by the app's files; the calls go through Chat.WebSync4.Context
    public class Client { }
}

namespace Chat.WebSync4
{
    /// <summary>The conference session: which meeting, who, and what is sent and received.</summary>
    public class Context
    {
        public static Context Instance { get; } = new Context();

        public string SessionId { get; set; }
        public string Name { get; set; }
        public bool EnableAudioSend { get; set; }
        public bool EnableAudioReceive { get; set; }
        public bool EnableVideoSend { get; set; }
        public bool EnableVideoReceive { get; set; }
        public bool usingFrontVideoDevice { get; set; }
        public bool IsAudioMuted { get; private set; }

        public event Action<string> PeerJoined;
        public event Action<string> PeerLeft;

        /// <summary>The WebSync server (http://…) whose /websync relay the meetings go through; none: nobody else is seen.</summary>
        public static string ServerUrl { get; set; }

        ClientWebSocket socket;

        public FM.Future<object> StartLocalMedia(Android.Content.Context context, Xamarin.Forms.AbsoluteLayout container) => FM.Future<object>.Resolved(null);

        public FM.Future<object> JoinAsync()
        {
            LeaveAsync();
            if (ServerUrl != null)
            {
                var relay = new ClientWebSocket();
                relay.ConnectAsync(new Uri("ws" + ServerUrl.TrimEnd('/').Substring(4) + "/websync"), CancellationToken.None).GetAwaiter().GetResult();
                Send(relay, "join");
                socket = relay;
                Task.Run(() => Receive(relay));
            }
            return FM.Future<object>.Resolved(SessionId);
        }

        public FM.Future<object> LeaveAsync()
        {
            var relay = socket;
            socket = null;
            if (relay != null && relay.State == WebSocketState.Open)
            {
                Send(relay, "leave");
                relay.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None).GetAwaiter().GetResult();
            }
            return FM.Future<object>.Resolved(SessionId);
        }

        void Send(ClientWebSocket relay, string type)
        {
            var json = JsonSerializer.SerializeToUtf8Bytes(new { type, sessionId = SessionId, name = Name });
            relay.SendAsync(json, WebSocketMessageType.Text, true, CancellationToken.None).GetAwaiter().GetResult();
        }

        /// <summary>The relay's messages {type: "peerJoined"|"peerLeft", name} until it closes.</summary>
        async Task Receive(ClientWebSocket relay)
        {
            var buffer = new byte[4096];
            try
            {
                while (relay.State == WebSocketState.Open || relay.State == WebSocketState.CloseSent)
                {
                    var text = new StringBuilder();
                    WebSocketReceiveResult got;
                    do
                    {
                        got = await relay.ReceiveAsync(buffer, CancellationToken.None);
                        text.Append(Encoding.UTF8.GetString(buffer, 0, got.Count));
                    } while (!got.EndOfMessage);
                    if (got.MessageType == WebSocketMessageType.Close)
                        break;
                    using (var message = JsonDocument.Parse(text.ToString()))
                    {
                        var name = message.RootElement.GetProperty("name").GetString();
                        if (message.RootElement.GetProperty("type").GetString() == "peerJoined")
                            PeerJoined?.Invoke(name);
                        else
                            PeerLeft?.Invoke(name);
                    }
                }
            }
            catch (WebSocketException) { }
            relay.Dispose();
        }

        public void SetCamera() { }

        public bool ToggleAudioMute(object state)
        {
            IsAudioMuted = !IsAudioMuted;
            return IsAudioMuted;
        }
    }
}
