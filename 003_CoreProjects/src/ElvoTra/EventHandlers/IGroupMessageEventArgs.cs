using ElvoTra.EventHandlers;

namespace ElvoTra.EventHandlers
{
    /// <summary>
    /// Event payload wrapping one ChatGroupMember, set in the constructor and read-only afterwards,
    /// shaped like GroupListMessageEventArgs.
    /// </summary>
    public interface IGroupMessageEventArgs
    {
        ChatGroupMember ChatGroupMember { get; }
    }
    public class GroupMessageEventArgs : IGroupMessageEventArgs
    {
        public GroupMessageEventArgs(ChatGroupMember _chatGroupMember) => ChatGroupMember = _chatGroupMember;
        public ChatGroupMember ChatGroupMember { get; }
    }


}
