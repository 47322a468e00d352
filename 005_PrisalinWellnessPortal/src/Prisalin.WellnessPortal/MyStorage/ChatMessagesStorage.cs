/*
 * LiteDB-backed store of TeleMessenger chat messages keyed by MessageID, with a count of unread
 * messages per chat room; the other overrides pass straight through to LiteDBService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisalin.WellnessPortal.MyInterfaces;
using LiteDB;
namespace Prisalin.WellnessPortal.MyStorage
{
   internal class ChatMessagesStorage :LiteDBService<TeleMessenger>
    {
        public ChatMessagesStorage()
        {
            BsonMapper.Global.Entity<TeleMessenger>().Id(x => x.MessageID, true);
        }
        public override IEnumerable<TeleMessenger> ReadAllItems()
        {
            return base.ReadAllItems();
        }
        /// <summary>
        /// Loads every message and counts those in room key whose IsRead is false. For example,
        /// three room-5 messages flagged false, false and true give 2, and an empty store gives 0.
        /// </summary>
        public int GroupChatCount(long key)
        {
            IEnumerable<TeleMessenger> telemessages = ReadAllItems();
            var veryselect = telemessages.ToList().Where(en => en.ChatRoomID == key && en.IsRead == false);

            return veryselect.Count();
        }
        public override IEnumerable<TeleMessenger> CreateItems(IEnumerable<TeleMessenger> items)
        {
            return base.CreateItems(items);
        }
        public override TeleMessenger InsertOrUpdate(TeleMessenger items)
        {
            return base.InsertOrUpdate(items);
        }




    }
}
