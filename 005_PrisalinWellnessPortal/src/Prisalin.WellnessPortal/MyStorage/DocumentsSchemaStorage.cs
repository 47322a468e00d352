/*
 * LiteDB store of DocumentsSchema entries keyed by DocumentId, whose insert-or-update and read-all
 * overrides defer unchanged to LiteDBService.
 */
using LUMISOFT.MyWellnessPortal;
using LiteDB;
using Prisalin.WellnessPortal.MyInterfaces;
using System.Collections.Generic;

namespace Prisalin.WellnessPortal.MyStorage
{
    internal class DocumentsSchemaStorage : LiteDBService<LUMISOFT.MyWellnessPortal.DocumentsSchema>
    {
        public DocumentsSchemaStorage()
        {
            // The true argument enables LiteDB auto-id for DocumentId, so the database supplies a
            // key when an insert leaves it at its default.
            BsonMapper.Global.Entity<LUMISOFT.MyWellnessPortal.DocumentsSchema>().Id(x => x.DocumentId, true);
        }


        public override LUMISOFT.MyWellnessPortal.DocumentsSchema InsertOrUpdate(LUMISOFT.MyWellnessPortal.DocumentsSchema items)
        {
           return base.InsertOrUpdate(items);
        }



        public override IEnumerable<LUMISOFT.MyWellnessPortal.DocumentsSchema> ReadAllItems()
        {
           return base.ReadAllItems();
        }

    }
}
