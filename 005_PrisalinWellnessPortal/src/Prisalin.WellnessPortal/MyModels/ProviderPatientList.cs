namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// A patient of the provider, as VMPracticeUser loads it from api/View_PatientList/GetView_PatientList_With_Visit:
    /// the same record as View_PatientList_With_Visit, which the patient-list pages cast it to
    /// </Detail>
    public class ProviderPatientList : View_PatientList_With_Visit
    {
    }
}
