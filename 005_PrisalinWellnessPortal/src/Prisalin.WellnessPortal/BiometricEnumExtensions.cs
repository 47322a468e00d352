/*
 * Reflection helpers that read attributes on enum members, finding each member by the name its
 * value prints as.
 */
using System;
using Prisalin.WellnessPortal.Enums;
using Xamarin.Essentials;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
namespace Prisalin.WellnessPortal
{
    static class BiometricEnumExtensions
    {
        public static TAttribute GetAttribute<TAttribute>(this Enum enumValue)
            where TAttribute : Attribute
        {
            return enumValue.GetType().GetMember(enumValue.ToString()).First().GetCustomAttribute<TAttribute>();
        }
        public static string ToDescriptionString(this BindingModelType val)
        {
            // Returns an empty string when the member has no Description. A value with no named
            // field makes GetField return null, and then this line throws.
            DescriptionAttribute[] attributes = (DescriptionAttribute[])val.GetType().GetField(val.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : string.Empty;
        }
    }
}
