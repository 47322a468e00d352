// Stand-in for Xamarin.Essentials exceptions: the types the app catches (the stand-in never throws them).
using System;

namespace Xamarin.Essentials
{
    public class FeatureNotEnabledException : InvalidOperationException { }

    public class FeatureNotSupportedException : NotSupportedException { }

    public class PermissionException : UnauthorizedAccessException { }
}
