/*
 * Payload of ChatService.OnReceivedTeleMessage, holding the TeleMessenger deserialized from a
 * ReceiveTeleMessage string; the reference is fixed once built.
 */
using ElvoTra.EventHandlers;

namespace ElvoTra.EventHandlers
{
    public interface ITeleMessageEventArgs
    {
        TeleMessenger TeleMessenger { get; }
    }
    public class TeleMessageEventArgs : ITeleMessageEventArgs
    {
        public TeleMessageEventArgs(TeleMessenger _TeleMessenger) => TeleMessenger = _TeleMessenger;
        public TeleMessenger TeleMessenger { get; }
    }


}
