/*
 * Cached image that reports download progress as a 0–100 percentage through a two-way bindable
 * property. Images stay cached for thirty days on a WhiteSmoke background.
 */
using FFImageLoading.Forms;
using System;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.MyControls
{
    public class CustomCachedImage : CachedImage
    {
        public delegate void LongPress(object sender);
        public event LongPress LongPressed;
        public double ProgressValue
        {
            get { return (double)GetValue(ProgressValueProperty); }
            set { SetValue(ProgressValueProperty, value); }
        }
        /// <summary>
        /// With TwoWay as the default mode, a binding that sets no mode still gets each progress
        /// update pushed back to its source.
        /// </summary>
        public static readonly BindableProperty ProgressValueProperty =
          BindableProperty.Create("ProgressValue",
                                  typeof(double),
                                  typeof(CustomCachedImage),
                                  0.0,
                                  BindingMode.TwoWay);
        private void CustomCachedImage_DownloadProgress(object sender, FFImageLoading.Forms.CachedImageEvents.DownloadProgressEventArgs e)
        {
            try
            {
                // For example, Current 512 and Total 2048 give 512 * 100 / 2048 = 25.
                var ProgressPercent = ((e.DownloadProgress.Current * 100) / (e.DownloadProgress.Total));
                ProgressValue = ProgressPercent;
            }
            catch
            {
                
            }
        }
        public CustomCachedImage()
        {
            BackgroundColor = Color.WhiteSmoke;
            CacheDuration = TimeSpan.FromDays(30);
            // The handler is attached in the constructor, so progress is tracked from the first
            // download.
            DownloadProgress += CustomCachedImage_DownloadProgress;
        }
    }
}
