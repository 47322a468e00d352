namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Chat Option class
    /// </Detail>
    public class ChatOption
    {
        /// <Detail>
        /// Member constructor for initializing member variables
        /// </Detail>
        public ChatOption(string _icon, string _OptionName, string _Icon2)
        {
            // Callers must pass the icon first and the option name second. The fields are
            // readonly, so values are fixed after construction and no change notification is
            // needed.
            optionName = _OptionName;
            icon = _icon;
            icon2 = _Icon2;
        }

        /// <Detail>
        /// Icon for menu item
        /// </Detail>
        public string Icon { get { return icon; } }
        /// <Detail>
        /// Second Icon for menu item
        /// </Detail>
        public string Icon2 { get { return icon2; } }
        /// <Detail>
        /// Option Name
        /// </Detail>
        public string OptionName { get { return optionName; } }
        /// <Detail>
        /// Member Variable to hold option name
        /// </Detail>
        private readonly string optionName;
        /// <Detail>
        /// Member Variable to hold icon string
        /// </Detail>
        private readonly string icon, icon2;
    }
}
