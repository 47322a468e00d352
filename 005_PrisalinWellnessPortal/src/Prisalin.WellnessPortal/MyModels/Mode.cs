using System;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Mode class
    /// </Detail>
    public class Mode
    {
        /// <Detail>
        /// Member constructor for initializing member variable, It will init App Name and mode type
        /// </Detail>
        public Mode(string appName, AppModeType appModeType)
        {
            // These are only starting values. Both properties keep public setters and can be
            // changed after construction.
            AppType = appModeType;
            AppName = appName;
        }
        /// <Detail>
        /// App Type Property
        /// </Detail>
        public AppModeType AppType { get; set; }
        /// <Detail>
        /// String Property
        /// </Detail>
        public string AppName { get; set; }
    }
}
