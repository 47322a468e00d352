namespace Prisalin.WellnessPortal.Converters
{
    /// <summary>
    /// Two-way text binding of a int? property.
    /// </summary>
    public class NullableIntConverter : NullableNumberConverter<int>
    {
        /// <summary>
        /// The method group binds to the int.TryParse overload that takes a style and a provider.
        /// </summary>
        public NullableIntConverter() : base(int.TryParse)
        {
        }
    }
}
