// Stand-in for Syncfusion's Syncfusion.XForms.ImageEditor namespace (paid, not served): the project only imports or declares it
// (C# using / XAML xmlns) and uses none of its types, so it only has to exist.
namespace Syncfusion.XForms.ImageEditor
{
    internal static class NamespaceMarker { }
}
