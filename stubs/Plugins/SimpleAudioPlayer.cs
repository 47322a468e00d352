// Stand-in for Xam.Plugin.SimpleAudioPlayer: a player that keeps its state (what is loaded, playing, position) and plays
// nothing. A loaded WAV gives its duration from its header, anything else 0 s; time does not move on, so no playback ends.
using System;
using System.IO;

namespace Plugin.SimpleAudioPlayer
{
    public interface ISimpleAudioPlayer : IDisposable
    {
        event EventHandler PlaybackEnded;
        double Duration { get; }
        double CurrentPosition { get; }
        bool IsPlaying { get; }
        bool Loop { get; set; }
        bool Load(Stream audioStream);
        bool Load(string fileName);
        void Play();
        void Pause();
        void Stop();
        void Seek(double position);
    }

    public static class CrossSimpleAudioPlayer
    {
        public static ISimpleAudioPlayer Current { get; } = new SimpleAudioPlayer();

        public static ISimpleAudioPlayer CreateSimpleAudioPlayer() => new SimpleAudioPlayer();
    }

    public sealed class SimpleAudioPlayer : ISimpleAudioPlayer
    {
        public event EventHandler PlaybackEnded;

        /// <summary>What was loaded: the file (asset) name, or "stream".</summary>
        public string Source { get; private set; }
        public double Duration { get; private set; }
        public double CurrentPosition { get; private set; }
        public bool IsPlaying { get; private set; }
        public bool Loop { get; set; }

        public bool Load(Stream audioStream)
        {
            using (var copy = new MemoryStream())
            {
                audioStream.CopyTo(copy);
                return Loaded("stream", copy.ToArray());
            }
        }

        /// <summary>An app asset by name (assets are not shipped here: a missing file loads as 0 s of sound).</summary>
        public bool Load(string fileName) => Loaded(fileName, File.Exists(fileName) ? File.ReadAllBytes(fileName) : new byte[0]);

        bool Loaded(string source, byte[] audio)
        {
            Stop();
            Source = source;
            Duration = WavSeconds(audio);
            return true;
        }

        public void Play()
        {
            if (Source != null)
                IsPlaying = true;
        }

        public void Pause() => IsPlaying = false;

        public void Stop()
        {
            IsPlaying = false;
            CurrentPosition = 0;
        }

        public void Seek(double position) => CurrentPosition = Math.Max(0, Math.Min(position, Duration));

        public void Dispose() => Stop();

        /// <summary>The length of a PCM WAV (RIFF) file: data bytes / bytes per second; 0 for anything else.</summary>
        static double WavSeconds(byte[] audio)
        {
            if (audio.Length < 12 || System.Text.Encoding.ASCII.GetString(audio, 0, 4) != "RIFF" || System.Text.Encoding.ASCII.GetString(audio, 8, 4) != "WAVE")
                return 0;
            int byteRate = 0;
            for (int at = 12; at + 8 <= audio.Length;)
            {
                var id = System.Text.Encoding.ASCII.GetString(audio, at, 4);
                var size = BitConverter.ToInt32(audio, at + 4);
                if (id == "fmt " && at + 16 <= audio.Length)
                    byteRate = BitConverter.ToInt32(audio, at + 16);
                if (id == "data")
                    return byteRate > 0 ? (double)Math.Min(size, audio.Length - at - 8) / byteRate : 0;
                at += 8 + size + (size & 1);
            }
            return 0;
        }
    }
}
