/*
 * Adds a GetDescription extension that returns an enum value's DescriptionAttribute text, or its
 * ToString name when there is none.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <summary>
    /// This Entity Model is part of the application Portal.
    /// </summary>
    public static class EnumDescription
    {
        /// <summary>
        /// Throws ArgumentException for a struct that is not an enum. Only the first
        /// DescriptionAttribute is read, and inherited attributes are ignored.
        /// </summary>
        public static string GetDescription<T>(this T enumerationValue)
            where T : struct
        {
            Type type = enumerationValue.GetType();
            if (!type.IsEnum)
            {
                throw new ArgumentException("EnumerationValue must be of Enum type", "enumerationValue");
            }
            // GetMember looks up the field by the ToString name. For enum E { [Description("Two
            // words")] A }, E.A returns "Two words". An undefined (E)5 gives "5", and a flags
            // combination gives "A, B"; GetMember finds no member for either, so that text is
            // returned.
            MemberInfo[] member = type.GetMember(enumerationValue.ToString());
            if ((member != null) && (member.Length > 0))
            {
                var attributes = member[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                if ((attributes != null) && (attributes.Length > 0))
                {
                    return ((DescriptionAttribute)attributes[0]).Description;
                }
            }
            return enumerationValue.ToString();
        }
    }
}
