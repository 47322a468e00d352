// Stand-in for Plugin.Hud: the progress HUD. Nothing is drawn: Show and Dismiss do nothing.
namespace Plugin.Hud.Abstractions
{
    public enum MaskType { Black, Clear }

    public interface IHud
    {
        void Show(string message = null, float progress = -1f, MaskType maskType = MaskType.Black, bool centered = true);
        void Dismiss();
    }
}

namespace Plugin.Hud
{
    using Plugin.Hud.Abstractions;

    public static class CrossHud
    {
        public static IHud Current { get; } = new Hud();

        sealed class Hud : IHud
        {
            public void Show(string message = null, float progress = -1f, MaskType maskType = MaskType.Black, bool centered = true) { }

            public void Dismiss() { }
        }
    }
}
