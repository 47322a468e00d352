// Stand-in for Syncfusion's Syncfusion.Pdf.Parsing namespace (paid, not served): the project only imports it (C# using) and uses none of its
// types, so it only has to exist.
namespace Syncfusion.Pdf.Parsing
{
    internal static class NamespaceMarker { }
}
