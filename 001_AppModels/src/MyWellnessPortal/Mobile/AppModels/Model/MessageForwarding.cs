/*
 * Describes a forwarding type and its linked messages. The constructor starts MessageMasters as an
 * empty HashSet, so a new instance never exposes a null collection.
 */
using MvvmHelpers;
using System.Collections.Generic;

namespace LUMISOFT.MyWellnessPortal.Model
{
    /// <summary>
    /// MODEL : MessageForwarding
    /// DESCRIPTION : MessageForwarding Model
    /// </summary>
    public class MessageForwarding
    {
      
        public MessageForwarding()
        {
            this.MessageMasters = new HashSet<MessageMaster>();
        }
    
        public int ForwardTypeID { get; set; }
        public string ForwardedTypeName { get; set; }
    
        public virtual ICollection<MessageMaster> MessageMasters { get; set; }
    }
}
