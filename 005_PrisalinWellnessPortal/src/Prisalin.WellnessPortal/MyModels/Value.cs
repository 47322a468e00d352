using MvvmHelpers;

namespace Prisalin.WellnessPortal.MyModels
{
    using LUMISOFT.MyWellnessPortal.Model;
    using System.Collections.Generic;
    /// <Detail>
    /// Value class
    /// </Detail>
    public class Values : BaseViewModel
    {
        /// <Detail>
        /// Provider SPecialities, List of LUMISOFT.MyWellnessPortal.Model.ProviderSpeciality
        /// </Detail>
        public List<ProviderSpeciality> ProviderSpecialities { get; set; }
        /// <Detail>
        /// Practice Detail
        /// </Detail>
        public Practices Practice { get; set; }
        /// <Detail>
        /// ProviderID
        /// </Detail>
        public string ProviderID { get; set; }

        /// <Detail>
        /// Code property
        /// </Detail>
        public object Code { get; set; }

        /// <Detail>
        /// Provider Type ID
        /// </Detail>
        public string ProvderTypeID { get; set; }

        /// <Detail>
        /// SpecialityID property
        /// </Detail>
        public object SpecialityID { get; set; }

        /// <Detail>
        /// NameInitials property
        /// </Detail>
        public object NameInitials { get; set; }

        /// <Detail>
        /// GenderID property
        /// </Detail>
        public string GenderID { get; set; }

        /// <Detail>
        /// Last name property
        /// </Detail>
        public string LastName { get; set; }

        /// <Detail>
        /// FirstName property
        /// </Detail>
        public string FirstName { get; set; }

        /// <Detail>
        /// MiddleName property
        /// </Detail>
        public object MiddleName { get; set; }

        /// <Detail>
        /// UPN property
        /// </Detail>
        public string UPN { get; set; }

        /// <Detail>
        /// NPI property
        /// </Detail>
        public string NPI { get; set; }

        /// <Detail>
        /// StateLicenseNo property
        /// </Detail>
        public object StateLicenseNo { get; set; }

        /// <Detail>
        /// DEA property
        /// </Detail>
        public object DEA { get; set; }

        /// <Detail>
        /// EIN property
        /// </Detail>
        public string EIN { get; set; }

        /// <Detail>
        /// SSN property
        /// </Detail>
        public object SSN { get; set; }

        /// <Detail>
        /// Address1 property
        /// </Detail>
        public object Address1 { get; set; }

        /// <Detail>
        /// Address2 property
        /// </Detail>
        public object Address2 { get; set; }

        /// <Detail>
        /// ZipCode property
        /// </Detail>
        public object ZipCode { get; set; }

        /// <Detail>
        /// CreationDate property
        /// </Detail>
        public string CreationDate { get; set; }

        /// <Detail>
        /// LastUpdateDate property
        /// </Detail>
        public string LastUpdateDate { get; set; }

        /// <Detail>
        /// LastUpdatedBy property
        /// </Detail>
        public object LastUpdatedBy { get; set; }

        /// <Detail>
        /// IsDeleted property
        /// </Detail>
        public object IsDeleted { get; set; }

        /// <Detail>
        /// CreatedBy property
        /// </Detail>
        public object CreatedBy { get; set; }

        /// <Detail>
        /// IsLocked property
        /// </Detail>
        public object IsLocked { get; set; }

        /// <Detail>
        /// LockedBy property
        /// </Detail>
        public object LockedBy { get; set; }

        /// <Detail>
        /// PracticeUserID property
        /// </Detail>
        public string PracticeUserID { get; set; }

        /// <Detail>
        /// ContactInfo property
        /// </Detail>
        public object ContactInfo { get; set; }

        /// <Detail>
        /// RcopiaID property
        /// </Detail>
        public object RcopiaID { get; set; }

        /// <Detail>
        /// PracticeID property
        /// </Detail>
        public string PracticeID { get; set; }

        /// <Detail>
        /// ProviderFullName property
        /// </Detail>
        public string ProviderFullName { get; set; }

        /// <Detail>
        /// ProviderNameWithDegree property
        /// </Detail>
        public string ProviderNameWithDegree { get; set; }

        /// <Detail>
        /// DegreeDetails property
        /// </Detail>
        public string DegreeDetails { get; set; }

        /// <Detail>
        /// URL property
        /// </Detail>
        public string URL { get; set; }

        /// <Detail>
        /// EmailAddress property
        /// </Detail>
        public object EmailAddress { get; set; }

        /// <Detail>
        /// Phone property
        /// </Detail>
        public object Phone { get; set; }

        /// <Detail>
        /// AppID property
        /// </Detail>
        public string AppID { get; set; }

        /// <Detail>
        /// CityState property
        /// </Detail>
        public string CityState { get; set; }

        /// <Detail>
        /// ProviderProfile property
        /// </Detail>
        public ProvidersProfile ProviderProfile { get; set; }
        /// <Detail>
        /// Picture URL
        /// </Detail>
        private string _PictureUrl;
        /// <Detail>
        /// Picture URL
        /// </Detail>
        public string PictureUrl
        {
            // PictureUrl is the only property in this class that raises a change notification. It
            // can be set after the item is bound and the view still updates. The other properties
            // are plain auto properties, so they must be filled before binding for a view to show
            // them; later changes to them do not refresh the UI.
            get { return _PictureUrl; }
            set 
            { 
                // Stored as given; null and empty values are accepted without checks.
                _PictureUrl = value;
                // Raised on every assignment, even when the URL is unchanged. nameof keeps the
                // notified name in step with renames.
                OnPropertyChanged(nameof(PictureUrl));
            }
        }
    }
}
