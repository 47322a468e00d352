using System;
using System.ComponentModel;
using System.Globalization;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <summary>
    /// Biometric Info Attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class BiometricInfoAttribute : DescriptionAttribute
    {

        /// <summary>
        /// Biometric Info attributes properties
        /// </summary>
        /// <param name="heading"></param>
        /// <param name="unit"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="icon"></param>
        /// <param name="resourceTypeID"></param>
        /// <param name="min2"></param>
        /// <param name="max2"></param>
        /// <param name="title"></param>
        /// <param name="title2"></param>
        public BiometricInfoAttribute(string heading, string unit, string min, string max, string icon, int resourceTypeID, string min2, string max2, string title, string title2)
        {
            // Runs whenever the attribute is read through reflection, not at compile time. Heading
            // is the first argument but is assigned last; the order of these assignments does not
            // matter.
            Title = title;
            Unit = unit;
            // Parsing with the invariant culture means "36.5" is read the same on every device,
            // whatever its locale. A null argument or text that is not a number throws while the
            // attribute is being read, not where it is declared.
            Min = decimal.Parse(min, CultureInfo.InvariantCulture);
            Max = decimal.Parse(max, CultureInfo.InvariantCulture);
            Icon = icon;
            ResourceTypeID = resourceTypeID;
            Title2 = title2;
            // Min2 and Max2 follow the same parsing rules as Min and Max. They are stored
            // independently, and nothing here checks that a minimum is below its maximum.
            Min2 = decimal.Parse(min2, CultureInfo.InvariantCulture);
            Max2 = decimal.Parse(max2, CultureInfo.InvariantCulture);
            Heading = heading;
        }

        /// <summary>
        /// Gets or sets the panel heading.
        /// </summary>
        /// <value>The heading.</value>
        public string Heading { get; set; }

        /// <summary>
        /// Gets or sets the max.
        /// </summary>
        /// <value>The max.</value>
        public decimal Max { get; set; }

        /// <summary>
        /// Gets or sets the Mn.
        /// </summary>
        /// <value>The min.</value>
        public decimal Min { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the title max.
        /// </summary>
        /// <value>The max2.</value>
        public decimal Max2 { get; set; }

        /// <summary>
        /// Gets or sets the title min.
        /// </summary>
        /// <value>The min2.</value>
        public decimal Min2 { get; set; }

        /// <summary>
        /// Gets or sets the second title.
        /// </summary>
        /// <value>The title2.</value>
        public string Title2 { get; set; }

        /// <summary>
        /// Gets or sets the resources units.
        /// </summary>
        /// <value>The unit.</value>
        public string Unit { get; set; }

        /// <summary>
        /// Gets or sets the icon.
        /// </summary>
        /// <value>The icon.</value>
        public string Icon { get; set; }

        /// <summary>
        /// Gets or sets the resource type identifier.
        /// </summary>
        /// <value>The resource type identifier.</value>
        public int ResourceTypeID { get; set; }

    }
}
