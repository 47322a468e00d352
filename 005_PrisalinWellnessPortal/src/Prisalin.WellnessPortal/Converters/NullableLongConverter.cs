namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// Two-way text binding of a long? property.
    /// </summary>
    public class NullableLongConverter : NullableNumberConverter<long>
    {
        /// <summary>
        /// The method group binds to the long.TryParse overload that takes a style and a provider.
        /// </summary>
        public NullableLongConverter() : base(long.TryParse)
        {
        }
    }
}
