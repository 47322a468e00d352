using System;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// MenuItems class
    /// </Detail>
    public class MenuItems
    {
        /// <Detail>
        /// MenuItems class width property
        /// </Detail>
        public double ButtonWidth { get; set; }
        /// <Detail>
        /// Background property
        /// </Detail>
        public Color ButtonBackground { get; set; }
        /// <Detail>
        /// Image URL string
        /// </Detail>
        public String ButtonImage { get; set; }
        /// <Detail>
        /// String of text property
        /// </Detail>
        public String ButtonText { get; set; }
        /// <Detail>
        /// Button height property
        /// </Detail>
        public Double ButtonHeight { get; internal set; }
    }
}
