// Stand-in for Microsoft.AppCenter (Crashes, Analytics): crash and usage reporting is an outside service, so every call is a no-op.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services) { }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null) { }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
    }
}
