// Stand-in for Plugin.Hud: the progress HUD. Nothing is drawn; the host reads whether it shows and its last message.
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

        /// <summary>Whether the HUD shows now.</summary>
        public static bool IsShowing { get; private set; }

        /// <summary>The message of the last Show (null when it was shown without one).</summary>
        public static string LastMessage { get; private set; }

        sealed class Hud : IHud
        {
            public void Show(string message = null, float progress = -1f, MaskType maskType = MaskType.Black, bool centered = true)
            {
                IsShowing = true;
                LastMessage = message;
            }

            public void Dismiss() => IsShowing = false;
        }
    }
}
