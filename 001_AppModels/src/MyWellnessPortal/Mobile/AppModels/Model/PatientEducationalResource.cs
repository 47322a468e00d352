/*
 * Carries one educational resource tied to a diagnostic code as plain properties. Only
 * ICDCodeDetailID is nullable, so the other IDs default to 0 and the strings to null.
 */
using System;

namespace LUMISOFT.MyWellnessPortal.Model
{
    /// <summary>
    /// MODEL : PatientEducationalResource
    /// DESCRIPTION : PatientEducationalResource Model
    /// </summary>
    public class PatientEducationalResource
    {
        public string URL { get; set; }
        public string Description { get; set; }
        public long PatientEducationID { get; set; }
        public string DiagnosticCode { get; set; }
        public int ReferenceTypeid { get; set; }
        public string Headline { get; set; }
        public string ReferenceLink { get; set; }
        public Nullable<long> ICDCodeDetailID { get; set; }
           
    }
}
