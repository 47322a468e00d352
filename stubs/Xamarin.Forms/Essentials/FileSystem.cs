// Stand-in for Xamarin.Essentials.FileSystem: folders under $PRISALIN_DATA, or under the temp folder when it is not set.
using System;
using System.IO;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        /// <summary>
        /// Made under DataRoot on each read, not in the platform's cache folder.
        /// </summary>
        public static string CacheDirectory => Directory.CreateDirectory(Path.Combine(DataRoot, "cache")).FullName;

        internal static string DataRoot
        {
            get
            {
                var root = Environment.GetEnvironmentVariable("PRISALIN_DATA");
                if (string.IsNullOrEmpty(root)) root = Path.Combine(Path.GetTempPath(), "PrisalinWellnessPortal");
                return Directory.CreateDirectory(root).FullName;
            }
        }
    }
}
