// Stand-in for Syncfusion's Syncfusion.SfTabView.XForms namespace (paid, not served): the project only imports it (C# using) and uses none of its
// types, so it only has to exist.
namespace Syncfusion.SfTabView.XForms
{
    internal static class NamespaceMarker { }
}
