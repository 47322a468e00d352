/*
 * Payload of ChatService.OnEnteredOrExited, which raises it for both joins and leaves with the
 * deserialized ChatGroupMember.
 */
using ElvoTra.EventHandlers;

namespace ElvoTra.EventHandlers
{
    public interface IGroupListMessageEventArgs
    {
        ChatGroupMember ChatGroupMember { get; }
    }
    public class GroupListMessageEventArgs : IGroupListMessageEventArgs
    {
        public GroupListMessageEventArgs(ChatGroupMember _chatGroupMember) => ChatGroupMember = _chatGroupMember;
        public ChatGroupMember ChatGroupMember { get; }
    }


}
