namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// Two-way text binding of a decimal? property.
    /// </summary>
    public class NullableDecimelConverter : NullableNumberConverter<decimal>
    {
        /// <summary>
        /// The method group binds to the decimal.TryParse overload that takes a style and a
        /// provider.
        /// </summary>
        public NullableDecimelConverter() : base(decimal.TryParse)
        {
        }
    }
}
