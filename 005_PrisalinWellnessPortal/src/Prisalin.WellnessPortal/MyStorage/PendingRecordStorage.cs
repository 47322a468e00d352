/*
 * LiteDB store of PatientRecordPendingRecords, the record type PeriodicWebCall replays from
 * MyWellness.Database, keyed by AppID. Deletion matches on AppID, and the other overrides call the
 * base.
 */
using Prisalin.WellnessPortal.MyInterfaces;
using LiteDB;
using System.Collections.Generic;
using LUMISOFT.MyWellnessPortal;
using LUMISOFT.MyWellnessPortal.DataModel;

namespace Prisalin.WellnessPortal.MyStorage
{
    public class PendingRecordStorage : LiteDBService<PatientRecordPendingRecords>
    {
        public PendingRecordStorage()
        {
            // Id to be used is AppID
            BsonMapper.Global.Entity<PatientRecordPendingRecords>().Id(x => x.AppID, true);
        }


        public override IEnumerable<PatientRecordPendingRecords> CreateBulkItem(IEnumerable<PatientRecordPendingRecords> items)
        {
            return base.CreateBulkItem(items);
        }

        public override PatientRecordPendingRecords InsertOrUpdate(PatientRecordPendingRecords items)
        {
            return base.InsertOrUpdate(items);
        }


        public override PatientRecordPendingRecords CreateItem(PatientRecordPendingRecords item)
        {
            return base.CreateItem(item);
        }

        /// <summary>
        /// Returns the item if any row with its AppID was deleted, otherwise null, so a record that
        /// is already gone reports null.
        /// </summary>
        public override PatientRecordPendingRecords DeleteItemAsync(PatientRecordPendingRecords item)
        {
            if (_collection.Delete(i => i.AppID == item.AppID) != 0)
            {
                return item;
            }
            return null;

        }

        public override IEnumerable<PatientRecordPendingRecords> ReadAllItems()
        {
            return base.ReadAllItems();
        }

    }
}
