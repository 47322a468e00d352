/*
 * Describes a provider linked to a patient, with name, address, contact and practice fields as
 * plain properties.
 */
using System;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <summary>
    /// This Entity Model is part of the application Portal.
    /// </summary>
    public class MessageProvider
    {
        public long ProviderID { get; set; }
        public long PatientDemographicsID { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string ZipCode { get; set; }
        public System.DateTime CreationDate { get; set; }
        public System.DateTime LastUpdateDate { get; set; }
        public long LastUpdatedBy { get; set; }
        public string ContactInfo { get; set; }
        public long PracticeID { get; set; }
        public string ProviderFullName { get; set; }
        public string DegreeDetails { get; set; }
        /// <summary>
        /// ProviderName has an internal setter, so only code in this assembly can assign it. It is
        /// set independently of ProviderFullName.
        /// </summary>
        public string ProviderName { get; internal set; }
    }
}
