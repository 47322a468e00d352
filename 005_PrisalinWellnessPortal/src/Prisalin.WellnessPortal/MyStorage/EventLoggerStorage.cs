/*
 * LiteDB store of EventLogger records keyed by AppID, with a delete that matches on AppID; the
 * remaining overrides call the base unchanged.
 */
using Prisalin.WellnessPortal.MyInterfaces;
using Prisalin.WellnessPortal.MyModels;
using LiteDB;
using System.Collections.Generic;

namespace Prisalin.WellnessPortal.MyStorage
{
    public class EventLoggerStorage : LiteDBService<EventLogger>
    {
        public EventLoggerStorage()
        {
            // Id to be used is AppID
            BsonMapper.Global.Entity<EventLogger>().Id(x => x.AppID, true);
        }


        public override IEnumerable<EventLogger> CreateBulkItem(IEnumerable<EventLogger> items)
        {
            return base.CreateBulkItem(items);
        }

        public override EventLogger InsertOrUpdate(EventLogger items)
        {
             return base.InsertOrUpdate(items);
        }
        public override EventLogger CreateItem(EventLogger item)
        {
            return base.CreateItem(item);
        }
        /// <summary>
        /// Deletes every stored row whose AppID equals the given one. It returns the item when at
        /// least one row was removed and null when none matched, so deleting an already removed
        /// record yields null.
        /// </summary>
        public override EventLogger DeleteItemAsync(EventLogger item)
        {
            if (_collection.Delete(i => i.AppID == item.AppID) != 0)
            {
                return item;
            }
            return null;
        }

        public override IEnumerable<EventLogger> ReadAllItems()
        {
            return base.ReadAllItems();
        }

    }
}
