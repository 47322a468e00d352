// Stand-in for Frozen Mountain IceLink/WebSync (commercial video SDK, not served) and the sample's Chat.WebSync4.Context
// the app used to drive it: no media. The promises resolve at once; joining and leaving only keep the state.
using System;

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
        public bool IsJoined { get; private set; }
        public bool IsAudioMuted { get; private set; }

        public event Action<string> PeerJoined;
        public event Action<string> PeerLeft;

        public FM.Future<object> StartLocalMedia(Android.Content.Context context, Xamarin.Forms.AbsoluteLayout container) => FM.Future<object>.Resolved(null);

        public FM.Future<object> JoinAsync()
        {
            IsJoined = true;
            return FM.Future<object>.Resolved(SessionId);
        }

        public FM.Future<object> LeaveAsync()
        {
            IsJoined = false;
            return FM.Future<object>.Resolved(SessionId);
        }

        public void SetCamera() { }

        public bool ToggleAudioMute(object state)
        {
            IsAudioMuted = !IsAudioMuted;
            return IsAudioMuted;
        }
    }
}
