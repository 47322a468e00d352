// Stand-in for Syncfusion's Syncfusion.XForms.Core namespace (paid, not served): the project's XAML only declares it.
// It holds the stand-ins' shared helper for child elements owned through a property (parent set, binding context passed on).
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.XForms.Core
{
    internal static class Owned
    {
        /// <summary>Property-changed callback: an Element value becomes a child of the element that holds it.</summary>
        internal static void Changed(BindableObject owner, object oldValue, object newValue)
        {
            if (oldValue is Element old && ReferenceEquals(old.Parent, owner))
                old.Parent = null;
            if (newValue is Element child)
                child.Parent = (Element)owner;
        }

        /// <summary>Default value creator for an owned child that always exists.</summary>
        internal static BindableProperty.CreateDefaultValueDelegate Create<T>() where T : Element, new() =>
            owner => new T { Parent = (Element)owner };

        internal static IEnumerable<Element> With(this IEnumerable<Element> children, params Element[] more) =>
            children.Concat(more.Where(e => e != null));
    }
}
