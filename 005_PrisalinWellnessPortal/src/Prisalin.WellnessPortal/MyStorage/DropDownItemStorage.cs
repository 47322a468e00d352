/*
 * LiteDB store of DropDownItem entries keyed by DocumentTypeID, adding a case-insensitive prefix
 * search over SubGroupName; the other overrides only call the base.
 */
using LiteDB;
using Prisalin.WellnessPortal.MyInterfaces;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Generic;
using System;
using LUMISOFT.MyWellnessPortal;

namespace Prisalin.WellnessPortal.MyStorage
{
    public class DropDownItemStorage : LiteDBService<DropDownItem>
    {
        public DropDownItemStorage()
        {
            // Id to be used is DocumentTypeID
            BsonMapper.Global.Entity<DropDownItem>().Id(x => x.DocumentTypeID, true);
        }

        public override DropDownItem UpdateItem(DropDownItem item)
        {
            return base.UpdateItem(item);
        }

        /// <summary>
        /// Has no await, so the whole search finishes before the Task is returned. It keeps items
        /// whose lowercased SubGroupName starts with the lowercased text, capped at 500: "as"
        /// matches "Asthma", and an empty string matches the first 500. A null argument or a null
        /// SubGroupName throws, and the catch returns null.
        /// </summary>
        public async Task<List<DropDownItem>> SearchSymptom(string item)
        {
            try
            {
                item = item.ToLower();
                return ReadAllItems().Where(en => en.SubGroupName.ToLower().StartsWith(item)).Take(500).ToList();
            }
            catch (Exception)
            {

                return null;
            }

        }

        public override IEnumerable<DropDownItem> ReadAllItems()
        {
            return base.ReadAllItems();
        }
        public override DropDownItem CreateItem(DropDownItem item)
        {
            return base.CreateItem(item);
        }

    }
}
