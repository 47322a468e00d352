/*
 * Holds a patient's demographic, address, contact, emergency and preferred pharmacy data as a
 * Xamarin.Forms BindableObject, so bound views refresh when notifying properties change.
 * Properties with a backing field raise PropertyChanged through OnPropertyChanged, which takes the
 * calling property's name; the plain auto-properties raise nothing. DataAnnotations attributes
 * describe display grouping, labels and validation rules, but no setter enforces them, so invalid
 * values are stored until a validator runs. Several string setters turn null into an empty string
 * before notifying.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace LUMISOFT.MyWellnessPortal.Model
{
    /// <summary>
    /// MODEL : PatientDemographic
    /// DESCRIPTION : PatientDemographic Model
    /// </summary>
    public class PatientDemographic: Xamarin.Forms.BindableObject
    {
        /// <summary>
        /// Backing fields for the notifying properties. Each setter writes one of these and then
        /// raises PropertyChanged, and all start as null.
        /// </summary>
        private string _LanguageName;
        private string _Gender;
        private string _LastName;
        private DateTime? _DOB;
        private string _FirstName;
        private double? _Height;
        private string _BloodGroup;
        private string _AddressLine1;
        private string _AddressLine2;
        private string _City;
        private string _Zip;
        private string _State;
        private string _Email;
        private string _MobilePhone;
        private string _EmergencyName;
        private string _EmergencyPhone;
        private string _PharmacyAddress;
        private string _PharmacyName;
        private string _PharmacyFax;
        private string _PharmacyTel;
        private string _Country;
        private string _HomePhone;
        private string _PatientFullName;
        private string _PatientAddress;
        private string _TimeZoneID;
        private long? _UTCOffset;
        private string _PictureURL;
        private string _Patientheight;
        /// <summary>
        /// The empty constructor leaves every field at its default. The null-to-empty properties
        /// therefore still read null until their setter is first called.
        /// </summary>
        public PatientDemographic()
        {
            
        }

        /// <summary>
        /// Display supplies the group and label. Required marks the value as mandatory for
        /// DataAnnotations validation, which treats null, empty or whitespace-only strings as
        /// missing unless AllowEmptyStrings is set.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(GroupName = "Demographics", Name = "First Name")]
        [Required]
            public string FirstName
            {
                get { 

                    return _FirstName; }
                set {

                    // The setter stores first and then notifies. OnPropertyChanged fills in
                    // "FirstName" as the property name, and it fires even when the value is
                    // unchanged.
                    _FirstName = value;
                    OnPropertyChanged();
                }
            }

        /// <summary>
        /// Same pattern as FirstName: the property is required for validation, yet the setter still
        /// accepts and stores null.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(GroupName = "Demographics", Name = "Last Name")]
        [Required]
            public string LastName
            {

                get
                {

                    return _LastName;
                }
                set
                {

                    _LastName = value;
                    OnPropertyChanged();
                }
            }

        /// <summary>
        /// DOB is nullable, so it can be cleared to null, and it carries no Required attribute.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(GroupName = "Demographics", Name = "Birth Date")]
        public DateTime? DOB
            {
                get
                {

                    return _DOB;
                }
                set
                {

                    _DOB = value;
                    OnPropertyChanged();
                }
            }

        /// <summary>
        /// Gender is required for validation but takes any string; no set of allowed values is
        /// checked here.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(GroupName = "Demographics")]
        [Required]
            public string Gender
            {

                get
                {

                    return _Gender;
                }
                set
                {

                    _Gender = value;
                    OnPropertyChanged();
                }
            }

        [System.ComponentModel.DataAnnotations.Display(GroupName = "Demographics", Name = "Language")]
            public string LanguageName
            {

                get
                {

                    return _LanguageName;
                }
                set
                {

                    _LanguageName = value;
                    // A null assignment is stored as an empty string before notifying, so readers
                    // never get null once the setter has run. For example, LanguageName = null
                    // makes the getter return "" and raises one PropertyChanged.
                    if (value == null)
                    {
                        _LanguageName = string.Empty;
                    }
                    OnPropertyChanged();
                }
            }

        [System.ComponentModel.DataAnnotations.Display(GroupName = "Demographics", Name = "Blood Group")]
            public string BloodGroup
            {

                get
                {

                    return _BloodGroup;
                }
                set
                {

                    _BloodGroup = value;
                    // Same null-to-empty rule as LanguageName.
                    if (value == null)
                    {
                        _BloodGroup = string.Empty;
                    }

                    OnPropertyChanged();
                }
            }

        /// <summary>
        /// Height is required but nullable, so Required fails only when it is null and a value of 0
        /// passes. It is kept apart from the string Patientheight and the HeightUnit text.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(GroupName = "Demographics")]
        [Required]
        public double? Height
            {
                get
                {

                    return _Height;
                }
                set
                {

                    _Height = value;
                    OnPropertyChanged();
                }
            }

        /// <summary>
        /// Address fields keep null as null, unlike the pharmacy fields below, and all are grouped
        /// under "Address" for display.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(GroupName = "Address", Name = "Address Line 1")]
            public string AddressLine1
            {
                get
                {

                    return _AddressLine1;
                }
                set
                {

                    _AddressLine1 = value;

                    OnPropertyChanged();
                }
            }

        [System.ComponentModel.DataAnnotations.Display(GroupName = "Address", Name = "Address Line 2")]
            public string AddressLine2
            {
                get
                {

                    return _AddressLine2;
                }
                set
                {

                    _AddressLine2 = value;
                    OnPropertyChanged();
                }
            }

        /// <summary>
        /// City and State follow the same store-then-notify setter and keep null as null.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(GroupName = "Address")]
            public string City
            {
                get
                {

                    return _City;
                }
                set
                {

                    _City = value;
                    OnPropertyChanged();
                }
            }

        [System.ComponentModel.DataAnnotations.Display(GroupName = "Address")]
            public string State
            {
                get
                {

                    return _State;
                }
                set
                {

                    _State = value;
                    OnPropertyChanged();
                }
            }

        /// <summary>
        /// Zip is a free string with no length or digit check.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(GroupName = "Address")]
            public string Zip
            {

                get
                {

                    return _Zip;
                }
                set
                {

                    _Zip = value;
                    OnPropertyChanged();
                }
            }

        /// <summary>
        /// MobilePhone stores any text; no phone-number pattern is attached.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(GroupName = "Contact Information", Name = "Mobile No")]
            public string MobilePhone
            {
                get
                {

                    return _MobilePhone;
                }
                set
                {

                    _MobilePhone = value;

                    OnPropertyChanged();
                }
            }

        [System.ComponentModel.DataAnnotations.Display(GroupName = "Contact Information")]
            [RegularExpression(@"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*", ErrorMessage = "Invalid Email")]
            public string Email
            {

                get
                {

                    return _Email;
                }
                set
                {

                    _Email = value;
                    OnPropertyChanged();
                }
            }

        /// <summary>
        /// Emergency name and phone are plain strings grouped under "Emergency"; nothing here ties
        /// them to EmergencyRelationID.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(GroupName = "Emergency", Name = "Emergency Contact")]
            public string EmergencyName
            {
                get
                {

                    return _EmergencyName;
                }
                set
                {

                    _EmergencyName = value;
                    OnPropertyChanged();
                }
            }

        [System.ComponentModel.DataAnnotations.Display(GroupName = "Emergency", Name = "Emergency Phone")]
            public string EmergencyPhone
            {
                get
                {

                    return _EmergencyPhone;
                }
                set
                {

                    _EmergencyPhone = value;
                    OnPropertyChanged();
                }
            }

        /// <summary>
        /// The pharmacy fields form the "Preffered Pharmacy" display group, and each one turns null
        /// into an empty string in its setter.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(GroupName = "Preffered Pharmacy", Name = "Tel")]
            public string PharmacyTel
            {
                get
                {

                    return _PharmacyTel;
                }
                set
                {

                    _PharmacyTel = value;
                    // The null check runs after the assignment, so the stored value ends up as ""
                    // and only one notification fires.
                    if(value==null)
                    {
                        _PharmacyTel = string.Empty;
                    }
                    OnPropertyChanged();
                }
            }

        [System.ComponentModel.DataAnnotations.Display(GroupName = "Preffered Pharmacy", Name = "Fax")]
            public string PharmacyFax
            {
                get
                {

                    return _PharmacyFax;
                }
                set
                {

                    _PharmacyFax = value;
                    if (value == null)
                    {
                        _PharmacyFax = string.Empty;
                    }
                    OnPropertyChanged();
                }
            }

        [System.ComponentModel.DataAnnotations.Display(GroupName = "Preffered Pharmacy", Name = "Address")]
            public string PharmacyAddress
            {
                get
                {

                    return _PharmacyAddress;
                }
                set
                {

                    _PharmacyAddress = value;
                    if (value == null)
                    {
                        _PharmacyAddress = string.Empty;
                    }
                    OnPropertyChanged();
                }
            }

        [System.ComponentModel.DataAnnotations.Display(GroupName = "Preffered Pharmacy", Name = "Name")]
            public string PharmacyName
            {
                get
                {

                    return _PharmacyName;
                }
                set
                {

                    _PharmacyName = value;
                    // As with PharmacyTel, assigning null stores "" before PropertyChanged is
                    // raised.
                    if (value == null)
                    {
                        _PharmacyName = string.Empty;
                    }
                    OnPropertyChanged();
                }
            }
        /// <summary>
        /// AutoGenerateField = false marks this and the following properties to be skipped when
        /// fields are generated from Display metadata. They still hold data like any other
        /// property.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public long PatientDemographicsID { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public Nullable<System.DateTime> RegistrationDate { get; set; }

        /// <summary>
        /// MRN, SSN and the other auto-properties here raise no change events, so a bound view does
        /// not see later updates to them.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public string MRN { get; set; }

        /// <summary>
        /// Country is excluded from generation, yet it still notifies and turns null into an empty
        /// string like the pharmacy fields.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public string Country
            {
                get
                {

                    return _Country;
                }
                set
                {

                    _Country = value;
                    if(value == null)
                    {
                        _Country = string.Empty;
                    }
                    OnPropertyChanged();
                }
            }
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public string SSN { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public string Suffix { get; set; }

        /// <summary>
        /// RaceID and EthnicityID are typed as strings, unlike the numeric IDs around them.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public string RaceID { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public Nullable<long> HairColorID { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public string EthnicityID { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public Nullable<long> OccupationID { get; set; }

        /// <summary>
        /// LastUpdateDate, PatientLastUpdateDate and ModifiedDate are separate nullable timestamps,
        /// and no setter here fills any of them automatically.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public Nullable<System.DateTime> LastUpdateDate { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public Nullable<long> LastUpdatedBy { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public Nullable<long> CreatedBy { get; set; }

        /// <summary>
        /// IDs such as MaritalStatusID are nullable, so null means unset rather than 0.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public Nullable<long> MaritalStatusID { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public Nullable<long> EmploymentStatusID { get; set; }

        /// <summary>
        /// HomePhone notifies on change but keeps null as null, unlike the pharmacy phone fields.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public string HomePhone
            {
                get
                {

                    return _HomePhone;
                }
                set
                {

                    _HomePhone = value;
                    OnPropertyChanged();
                }
            }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public Nullable<System.DateTime> PatientLastUpdateDate { get; set; }

        /// <summary>
        /// IsDeleted is nullable, so null, false and true are three distinct states.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public Nullable<bool> IsDeleted { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public string PreferedLanguage { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public string WorkPhone { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public string ComMode { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public Nullable<long> PracticeID { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public Nullable<System.DateTime> LastAccess { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public string PreferedPhoneNumber { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public Nullable<bool> IsStudent { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public string Prefix { get; set; }

        /// <summary>
        /// PatientFullName is stored as given. It is not built from FirstName, MiddleName and
        /// LastName, and changing those raises no event for it.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public string PatientFullName
            {
                get
                {

                    return _PatientFullName;
                }
                set
                {

                    _PatientFullName = value;
                    OnPropertyChanged();
                }
            }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public string MiddleName { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public string LanguageID { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public Nullable<bool> LBM { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public string PreferMode { get; set; }
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public Nullable<long> EmergencyRelationID { get; set; }

        /// <summary>
        /// PatientAddress is its own stored string and is not derived from the address lines above.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public string PatientAddress
            {
                get
                {

                    return _PatientAddress;
                }
                set
                {

                    _PatientAddress = value;
                    OnPropertyChanged();
                }
            }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public Nullable<System.DateTime> ModifiedDate { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public Nullable<long> PrimaryProviderID { get; set; }

        /// <summary>
        /// PortalUserID and SubscriptionTypeID are strings with no format check.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public string PortalUserID { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public string SubscriptionTypeID { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public string SmokingStatusCode { get; set; }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public string SmokingStatusDescription { get; set; }

        /// <summary>
        /// HeightUnit is a plain auto-property, so changing it raises no event even though Height
        /// and Patientheight notify.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public string HeightUnit { get; set; }

        /// <summary>
        /// TimeZoneID and UTCOffset are set and notified separately. Nothing here keeps them
        /// consistent or states the unit of UTCOffset.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public string TimeZoneID
            {
                get
                {

                    return _TimeZoneID;
                }
                set
                {

                    _TimeZoneID = value;
                    OnPropertyChanged();
                }
            }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public Nullable<long> UTCOffset
            {
                get
                {

                    return _UTCOffset;
                }
                set
                {

                    _UTCOffset = value;
                    OnPropertyChanged();
                }
            }

        /// <summary>
        /// PictureURL turns null into an empty string, so a bound image source receives "" rather
        /// than null after a null assignment.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
            public string PictureURL
            {
                get
                {

                    return _PictureURL;
                }
                set
                {

                    _PictureURL = value;
                    if (value == null)
                    {
                        _PictureURL = string.Empty;
                    }
                    OnPropertyChanged();
                }
            }

        /// <summary>
        /// Patientheight is a string separate from the numeric Height; assigning null stores "" and
        /// notifies.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public string Patientheight
            {
                get
                {

                    return _Patientheight;
                }
                set
                {

                    _Patientheight = value;
                    if (value == null)
                    {
                        _Patientheight = string.Empty;
                    }
                    OnPropertyChanged();
                }
            }
    }
}
