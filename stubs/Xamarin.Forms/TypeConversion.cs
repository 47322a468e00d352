// Stand-in for the Xamarin.Forms type converters: turns XAML text and bound values into the type a property wants.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Xamarin.Forms
{
    /// <summary>
    /// Converts a value to the type of a property. Null gives the default of a value type that is
    /// not nullable. A value that already fits is returned as it is. Text goes to Parse, which
    /// tries FromString converters first, then a fixed chain of known types (for a double, names
    /// such as "Large" become Label named sizes), then IConvertible, a TypeDescriptor converter and
    /// op_Implicit. If none of these applies, it throws.
    /// </summary>
    public static class TypeConversion
    {
        /// <summary>Converters for types of other assemblies (the other stand-ins register theirs).</summary>
        public static readonly Dictionary<Type, Func<string, object>> FromString = new Dictionary<Type, Func<string, object>>();

        public static object ConvertTo(object value, Type type, string propertyName)
        {
            if (type == null || type == typeof(object))
                return value;
            if (value == null)
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (underlying.IsInstanceOfType(value))
                return value;
            if (value is string text)
                return Parse(text, underlying, propertyName);
            if (underlying == typeof(string))
                return value.ToString();
            var implicitOp = FindImplicit(value.GetType(), underlying);
            if (implicitOp != null)
                return implicitOp.Invoke(null, new[] { value });
            if (underlying.IsEnum && value is IConvertible)
                return Enum.ToObject(underlying, value);
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(underlying))
                return System.Convert.ChangeType(value, underlying, CultureInfo.InvariantCulture);
            throw new InvalidCastException($"Cannot convert {value.GetType().Name} to {type.Name} for {propertyName}");
        }

        static MethodInfo FindImplicit(Type from, Type to)
        {
            foreach (var owner in new[] { to, from })
                foreach (var method in owner.GetMethods(BindingFlags.Public | BindingFlags.Static))
                    if (method.Name == "op_Implicit" && method.ReturnType == to && method.GetParameters()[0].ParameterType.IsAssignableFrom(from))
                        return method;
            return null;
        }

        static readonly string[] NamedSizes = { "Default", "Small", "Medium", "Large", "Title" };

        public static object Parse(string text, Type type, string propertyName)
        {
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            var trimmed = text.Trim();
            if (underlying == typeof(string) || underlying == typeof(object))
                return text;
            if (FromString.TryGetValue(underlying, out var custom))
                return custom(trimmed);
            if (underlying == typeof(double) && NamedSizes.Contains(trimmed))
                return Device.GetNamedSize((NamedSize)Enum.Parse(typeof(NamedSize), trimmed), typeof(Label));
            if (underlying.IsEnum)
                return Enum.Parse(underlying, trimmed.Replace('|', ','), true);
            if (underlying == typeof(bool))
                return bool.Parse(trimmed);
            if (underlying == typeof(Color))
                return Color.Parse(trimmed);
            if (underlying == typeof(Thickness))
                return Thickness.Parse(trimmed);
            if (underlying == typeof(LayoutOptions))
                return LayoutOptions.Parse(trimmed);
            if (underlying == typeof(GridLength))
                return GridLength.Parse(trimmed);
            if (underlying == typeof(CornerRadius))
                return CornerRadius.Parse(trimmed);
            if (underlying == typeof(Easing))
                return Easing.Parse(trimmed);
            if (underlying == typeof(Point))
                return Point.Parse(trimmed);
            if (underlying == typeof(Rectangle))
                return Rectangle.Parse(trimmed);
            if (underlying == typeof(Keyboard))
                return Keyboard.Parse(trimmed);
            if (underlying == typeof(Font))
                return Font.Parse(trimmed);
            if (underlying == typeof(Type))
                return Type.GetType(trimmed, true);
            if (underlying == typeof(Uri))
                return new Uri(trimmed, UriKind.RelativeOrAbsolute);
            if (underlying == typeof(TimeSpan))
                return TimeSpan.Parse(trimmed, CultureInfo.InvariantCulture);
            if (underlying == typeof(DateTime))
                return DateTime.Parse(trimmed, CultureInfo.InvariantCulture);
            if (typeof(ImageSource).IsAssignableFrom(underlying))
                return ImageSource.FromString(trimmed);
            if (underlying == typeof(WebViewSource))
                return (WebViewSource)trimmed;
            if (underlying == typeof(RowDefinitionCollection))
                return new RowDefinitionCollection(trimmed.Split(',').Select(p => new RowDefinition { Height = GridLength.Parse(p) }));
            if (underlying == typeof(ColumnDefinitionCollection))
                return new ColumnDefinitionCollection(trimmed.Split(',').Select(p => new ColumnDefinition { Width = GridLength.Parse(p) }));
            if (typeof(IConvertible).IsAssignableFrom(underlying))
                return System.Convert.ChangeType(trimmed, underlying, CultureInfo.InvariantCulture);
            var converter = TypeDescriptor.GetConverter(underlying);
            if (converter != null && converter.CanConvertFrom(typeof(string)))
                return converter.ConvertFromInvariantString(trimmed);
            var implicitOp = FindImplicit(typeof(string), underlying);
            if (implicitOp != null)
                return implicitOp.Invoke(null, new object[] { trimmed });
            throw new FormatException($"Cannot convert \"{text}\" to {type.Name} for {propertyName}");
        }
    }
}
