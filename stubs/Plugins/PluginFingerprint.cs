// Stand-in for Plugin.Fingerprint: the app imports its namespaces and calls nothing of it (there is no fingerprint sensor
// here either): one empty type each, so that the imports resolve.
namespace Plugin.Fingerprint.Abstractions
{
    public interface IFingerprint
    {
    }
}

namespace Plugin.Fingerprint
{
    public static class CrossFingerprint
    {
    }
}
