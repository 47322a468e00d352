using System;

namespace LUMISOFT.MyWellnessPortal.Model
{
    public class Allergy
    {
        public int AllergyID { get; set; }
        public Guid? AppID { get; set; }
        public string AllergyName { get; set; }
        public string AllergyReaction { get; set; }
        public DateTime? OnsetDate { get; set; }
    }
}
