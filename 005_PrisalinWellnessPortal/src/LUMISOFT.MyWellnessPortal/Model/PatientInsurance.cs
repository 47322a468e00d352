/*
 * One insurance policy of a patient, as plain properties with no change notification; DateOfBirth
 * is nullable, so an unknown birth date stays null.
 */
using System;

namespace LUMISOFT.MyWellnessPortal.Model
{
    public class PatientInsurance
    {
        public string InsuranceType { get; set; }
        public string InsuranceName { get; set; }
        public string PolicyNo { get; set; }
        public string GroupNo { get; set; }
        public string PhoneNo { get; set; }
        public string SubscriberName { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public string SSN { get; set; }
        public string RelationWithPatient { get; set; }
        public string OtherRelation { get; set; }
    }
}
