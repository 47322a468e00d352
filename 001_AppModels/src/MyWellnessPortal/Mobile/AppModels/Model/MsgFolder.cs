/*
 * Describes a message folder with an optional ParentID and its messages. The constructor sets
 * MessageMasters to an empty HashSet, so callers can add to it right after construction.
 */
using System;
using System.Collections.Generic;

namespace LUMISOFT.MyWellnessPortal.Model
{
    /// <summary>
    /// MODEL : MsgFolder
    /// DESCRIPTION : MsgFolder Model
    /// </summary>
    public class MsgFolder
    {
      
        public MsgFolder()
        {
            this.MessageMasters = new HashSet<MessageMaster>();
        }
    
        public int MFolderID { get; set; }
        public Nullable<int> ParentID { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
    
        public virtual ICollection<MessageMaster> MessageMasters { get; set; }
    }
}
