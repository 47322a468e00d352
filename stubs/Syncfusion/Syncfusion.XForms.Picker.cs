// Stand-in for Syncfusion's Syncfusion.XForms.Picker namespace (paid, not served): the project only imports it (C# using) and uses none of its
// types, so it only has to exist.
namespace Syncfusion.XForms.Picker
{
    internal static class NamespaceMarker { }
}
