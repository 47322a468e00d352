/*
 * LiteDB store of PatientDemographic records keyed by PatientDemographicsID, with a lookup by that
 * id; the update, read-all and create overrides defer to LiteDBService.
 */
using LUMISOFT.MyWellnessPortal.Model;
using Prisalin.WellnessPortal.MyInterfaces;
using LiteDB;
using System.Linq;
using System.Collections.Generic;

namespace Prisalin.WellnessPortal.MyStorage
{
    public class PatientDemographicStorage : LiteDBService<PatientDemographic>
    {
        public PatientDemographicStorage()
        {
            // Id to be used is PatientDemographicsID
            BsonMapper.Global.Entity<PatientDemographic>().Id(x => x.PatientDemographicsID, true);
        }

        public override PatientDemographic UpdateItem(PatientDemographic item)
        {
            return base.UpdateItem(item);
        }

        public override IEnumerable<PatientDemographic> ReadAllItems()
        {
            return base.ReadAllItems();
        }

        /// <summary>
        /// Filters all stored records in memory instead of querying by key. It returns the first
        /// match in read order, or null when nothing matches, such as an id not yet saved. Any and
        /// FirstOrDefault each enumerate the filtered sequence.
        /// </summary>
        public PatientDemographic GetPatientDemographic(long PatientDemographicID)
        {
            var patientDemog = ReadAllItems().Where(en => en.PatientDemographicsID == PatientDemographicID);
            if (patientDemog.Any())
            {
                return patientDemog.FirstOrDefault();
            }
            else
            {
                return null;
            }
        }
        public override PatientDemographic CreateItem(PatientDemographic item)
        {
            return base.CreateItem(item);
        }
    }


}
