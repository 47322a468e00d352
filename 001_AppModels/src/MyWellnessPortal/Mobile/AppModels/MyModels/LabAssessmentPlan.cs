/*
 * Holds one task record with type, patient and care-component links. JSONData is kept as a raw
 * string that nothing here parses, and the nullable fields stay null until assigned.
 */
using System;

namespace LUMISOFT.MyWellnessPortal.My_Models
{
    /// <summary>
    /// MODEL : LabAssessmentPlan
    /// DESCRIPTION : LabAssessmentPlan Model
    /// </summary>
   public class LabAssessmentPlan
    {
         
        public long TaskID {get;set;}
            public string TaskName {get;set;}
            public Nullable<System.DateTime> CreationDate {get;set;}
            public Nullable<bool> isDeleted {get;set;}
            public Nullable<long> PatientDemographicsID {get;set;}
            public Nullable<int> TypeID {get;set;}
            public Nullable<System.Guid> TaskChangedBy {get;set;}
            public string JSONData {get;set;}
            public Nullable<int> CareComponentID {get;set;}
          
       }
}
