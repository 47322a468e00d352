using System.Collections.Generic;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// My Care Team MEmber class
    /// </Detail>
    public class MyCareTeamMember
    {
        /// <Detail>
        /// Providers list of LUMISOFT.MyWellnessPortal.Model.Provider
        /// </Detail>
        public List<LUMISOFT.MyWellnessPortal.Model.Provider> Providers { get; set; }
        /// <Detail>
        /// PatientandProvider list of PatientAndProvider class
        /// </Detail>
        public List<PatientAndProvider> PatientAndProviders { get; set; }
    }
}
