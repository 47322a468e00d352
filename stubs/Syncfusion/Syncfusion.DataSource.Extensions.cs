// Stand-in for Syncfusion's Syncfusion.DataSource.Extensions namespace (paid, not served): the project only imports it (C# using) and uses none of its
// types, so it only has to exist.
namespace Syncfusion.DataSource.Extensions
{
    /// <summary>
    /// Holds no types, unlike Syncfusion's namespace of this name.
    /// </summary>
    internal static class NamespaceMarker { }
}
