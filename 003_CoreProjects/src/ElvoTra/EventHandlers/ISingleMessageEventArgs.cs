/*
 * Text-only event payload that ChatService raises through OnConnectionClosed and OnReConnected.
 */
namespace ElvoTra.EventHandlers
{
    public interface ISingleMessageEventArgs
    {
        string Message { get; }
    }
    public class SingleMessageEventArgs : ISingleMessageEventArgs
    {
        public SingleMessageEventArgs(string message) => Message = message;
        public string Message { get; }
    }
}
