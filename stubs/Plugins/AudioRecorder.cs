// Stand-in for Plugin.AudioRecorder: a recorder that keeps its state and hears nothing. A recording is a valid, empty
// PCM WAV file at FilePath; it ends when StopRecording is called (no clock stops it).
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Plugin.AudioRecorder
{
    public class AudioRecorderService
    {
        TaskCompletionSource<string> recording;
        bool recorded;

        public bool StopRecordingAfterTimeout { get; set; } = true;
        public TimeSpan TotalAudioTimeout { get; set; } = TimeSpan.FromSeconds(30);
        public TimeSpan AudioSilenceTimeout { get; set; } = TimeSpan.FromSeconds(2);
        public string FilePath { get; set; } = Path.Combine(Path.GetTempPath(), "ARS_recording.wav");
        public bool IsRecording => recording != null;

        /// <summary>Starts a recording; the task returned completes with the file's path when the recording stops.</summary>
        public Task<Task<string>> StartRecording()
        {
            if (recording == null)
            {
                recording = new TaskCompletionSource<string>();
                WriteEmptyWav(FilePath);
            }
            return Task.FromResult(recording.Task);
        }

        public Task StopRecording(bool continueProcessing = true)
        {
            var stopped = recording;
            recording = null;
            if (stopped != null)
            {
                recorded = true;
                stopped.TrySetResult(FilePath);
            }
            return Task.CompletedTask;
        }

        /// <summary>The last recording's file, or null when nothing was recorded.</summary>
        public string GetAudioFilePath() => recorded || IsRecording ? FilePath : null;

        /// <summary>A 44-byte PCM WAV header (16-bit mono 44.1 kHz) with no samples.</summary>
        static void WriteEmptyWav(string path)
        {
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write(Encoding.ASCII.GetBytes("RIFF"));
                writer.Write(36);
                writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                writer.Write(16);
                writer.Write((short)1);
                writer.Write((short)1);
                writer.Write(44100);
                writer.Write(44100 * 2);
                writer.Write((short)2);
                writer.Write((short)16);
                writer.Write(Encoding.ASCII.GetBytes("data"));
                writer.Write(0);
            }
        }
    }

    public class AudioPlayer
    {
    }
}
