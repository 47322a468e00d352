// Stand-in for Syncfusion's Syncfusion.SfSchedule.XForms namespace (paid, not served): the project only imports it (C# using) and uses none of its
// types, so it only has to exist.
namespace Syncfusion.SfSchedule.XForms
{
    internal static class NamespaceMarker { }
}
