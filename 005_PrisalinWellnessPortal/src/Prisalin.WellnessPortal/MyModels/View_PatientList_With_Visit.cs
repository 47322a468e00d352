/*
 * A row of the provider's patient list. Only IsSelected raises PropertyChanged, so bound views
 * follow selection changes but not later changes to the other properties.
 */
using System;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// A patient of the provider's patient list (api/View_PatientList/GetView_PatientList_With_Visit)
    /// </Detail>
    public class View_PatientList_With_Visit : BindableObject
    {
        public long PatientDemographicsID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PatientFullName { get; set; }
        public DateTime? DOB { get; set; }
        public string PictureURL { get; set; }
        public bool IsSelected { get { return _IsSelected; } set { _IsSelected = value; OnPropertyChanged("IsSelected"); } }
        bool _IsSelected;
    }
}
