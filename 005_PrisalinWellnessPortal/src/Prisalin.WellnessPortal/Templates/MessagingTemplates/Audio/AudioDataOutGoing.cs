/*
 * Plays an audio message in a list cell. A button tap reads the file behind the bound message,
 * loads it into a player and starts it. A timer copies the play position into a slider, and
 * dragging the slider seeks. When playback ends, the slider and button are reset.
 */
#pragma warning disable
using System;
using Prisalin.WellnessPortal.Extensions;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Templates.MessagingTemplates.Audio
{
	[Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class AudioDataOutGoing : global::Xamarin.Forms.ViewCell
	{
		Plugin.SimpleAudioPlayer.ISimpleAudioPlayer player;

		byte[] bytes;

		/// <summary>
		/// Cleared at playback end so a late timer tick leaves the slider at zero.
		/// </summary>
		bool TimerStatus = true;

		public double Duration;

		public AudioDataOutGoing()
		{
			InitializeComponent();
			player = Plugin.SimpleAudioPlayer.CrossSimpleAudioPlayer.CreateSimpleAudioPlayer();			
		}

		private void sliderPosition_ValueChanging(object sender, Syncfusion.SfRangeSlider.XForms.ValueEventArgs e)
		{
			if (sliderPosition.Value != player.Duration)
			{
				player.Seek(sliderPosition.Value);
			}
		}

		private bool UpdatePosition()
		{
			// Detached while the timer writes Value, so this update doesn't seek the player.
			sliderPosition.ValueChanging -= sliderPosition_ValueChanging;
			if (TimerStatus)
			{				
				sliderPosition.Value = player.CurrentPosition;
			}
			sliderPosition.ValueChanging += sliderPosition_ValueChanging;
			// Returning false once playback stops ends the timer.
			return player.IsPlaying;
		}
		
		private void Player_PlaybackEnded(object sender, EventArgs e)
		{
			TimerStatus = false;
			PlayerButton.Text = "\uE829";
			sliderPosition.Value = 0;
		}

		private async void PlayerButton_Clicked(object sender, EventArgs e)
		{
			var DataObject = (sender as View).BindingContext as TeleMessenger;
			if (DataObject.DocumentExtension != null)
			{
				if (player.IsPlaying)
					return;
				var DataExtension = Newtonsoft.Json.JsonConvert.DeserializeObject<DataExtension>(DataObject.DocumentExtension);
				var fileName = DataObject.LoadFile(false);
				player.PlaybackEnded += Player_PlaybackEnded;
				this.bytes = await System.IO.File.ReadAllBytesAsync(fileName);
				TimerStatus = true;
			}
			// Without an extension, bytes from an earlier tap are replayed.
			if (this.bytes == null)
				return;
			var Stream = new System.IO.MemoryStream(this.bytes);
			player.Load(Stream);
			player.Play();
			if (player.Duration > 0)
			{
				sliderPosition.Maximum = player.Duration;
				PlayerButton.Text = "\uE82B";
				// Ticks every fifth of the duration; 20 s of audio ticks every 4 s.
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
