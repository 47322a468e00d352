/*
 * Payload of ChatService.OnReceivedMessage, wrapping the ChatMessage that a ReceiveGroupMessage
 * call delivers as a read-only property.
 */
namespace ElvoTra.EventHandlers
{
    public interface IMessageEventArgs
    {
        ChatMessage Message { get; }
    }

    public class MessageEventArgs : IMessageEventArgs
    {
        public MessageEventArgs(ChatMessage message) => Message = message;
        public ChatMessage Message { get; }
    }
}
