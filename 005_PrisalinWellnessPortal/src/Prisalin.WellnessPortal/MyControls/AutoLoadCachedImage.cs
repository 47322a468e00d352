/*
 * A circular, fixed-size cached image that records the cache key of its last successful load. It
 * also reloads itself whenever the "ReloadImage" message is published with a string sender.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using System;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.MyControls
{
    public class AutoLoadCachedImage : CachedImage
    {
        public AutoLoadCachedImage()
        {
            WidthRequest = 150;
            HeightRequest = 150;
            DownsampleToViewSize = true;
            Aspect = Aspect.AspectFit;
            Transformations.Add(new CircleTransformation());
            Success += (s, e) =>
            {
                // Stores the key of each successful load so callers can read which cache entry
                // backs the image.
                CacheKey = e.ImageInformation.CacheKey;
            };
            
            // Every live instance subscribes, and the string passed in is ignored, so one
            // "ReloadImage" message reloads all of them.
            MessagingCenter.Subscribe<string>(this, "ReloadImage", key =>
            {
                ReloadImage();
            });
        }
        public string CacheKey { get; private set; }
    }
}
