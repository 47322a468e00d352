/*
 * Plays an incoming audio attachment inside a chat message cell. A button click reads the
 * message's file into memory, loads it into the cell's own player and starts playback. A device
 * timer then copies the player position into the slider, and dragging the slider seeks the player.
 * When playback ends, the slider resets and the button glyph switches back. TimerStatus decides
 * whether the timer may move the slider.
 */
using Newtonsoft.Json;
using Plugin.SimpleAudioPlayer;
using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.SfRangeSlider.XForms;
using Prisalin.WellnessPortal.Extensions;

namespace Prisalin.WellnessPortal.Templates.MessagingTemplates.Audio
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AudioDataIncoming : ViewCell
    {
        private bool TimerStatus = true;
        private ISimpleAudioPlayer player;
        private byte[] bytes;
        public double Duration;

        public AudioDataIncoming()
        {
            InitializeComponent();
            player = CrossSimpleAudioPlayer.CreateSimpleAudioPlayer();
        }
        void sliderPosition_ValueChanging(object sender, ValueEventArgs e)
        {
            // No seek is made when the slider sits exactly at the player's duration.
            if (sliderPosition.Value != player.Duration)
            {
                player.Seek(sliderPosition.Value);
            }
        }
        bool UpdatePosition()
        {
            // Detaching the handler lets the timer set the slider without causing a seek back into
            // the player.
            sliderPosition.ValueChanging -= sliderPosition_ValueChanging;
            if (TimerStatus)
            {
                sliderPosition.Value = player.CurrentPosition;
            }
            sliderPosition.ValueChanging += sliderPosition_ValueChanging;

            // Returning false ends the Device.StartTimer repetition once playback stops.
            return player.IsPlaying;
        }
        void Player_PlaybackEnded(object sender, System.EventArgs e)
        {
            // This keeps a late timer tick from moving the slider off zero.
            TimerStatus = false;
            PlayerButton.Text = "\uE829";
            sliderPosition.Value = 0;
            // Stuff that happens when the player finishes
        }
        async void PlayerButton_Clicked(object sender, System.EventArgs e)
        {
            var teleMessenger = (sender as View).BindingContext as TeleMessenger;
            if (teleMessenger.DocumentExtension != null)
            {
                // Clicks during playback are ignored, so the clip is not reloaded.
                if (player.IsPlaying) { return; }
                var documentExtension = JsonConvert.DeserializeObject<DataExtension>(teleMessenger.DocumentExtension);
                var fname = teleMessenger.LoadFile(false);
                player.PlaybackEnded += Player_PlaybackEnded;
                bytes = await File.ReadAllBytesAsync(fname);
                TimerStatus = true;
            }

            // If the message has no DocumentExtension, bytes from an earlier load are replayed,
            // and null means nothing was loaded.
            if (bytes == null) { return; }
            var ms = new MemoryStream(bytes);
            player.Load(ms);
            player.Play();
            // A duration of zero or less means nothing playable loaded, so the player is paused
            // and the idle glyph is shown.
            if (player.Duration > 0)
            {
                sliderPosition.Maximum = player.Duration;
                PlayerButton.Text = "\uE82B";
                // For example, a 10-second clip gives a tick every 2 seconds.
                Device.StartTimer(TimeSpan.FromSeconds(player.Duration / 5), UpdatePosition);
            }
            else
            {
                PlayerButton.Text = "\uE829";
                player.Pause();
            }
        }
    }
}
