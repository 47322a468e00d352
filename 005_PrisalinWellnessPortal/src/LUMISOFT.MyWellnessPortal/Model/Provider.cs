/*
 * Data model for a care provider as received in JSON, plus the nested records it carries:
 * specialities, education, clinical interests, profile, departments and languages. Json.NET fills
 * each property tagged with JsonProperty from the matching camel-case key, and the nested arrays
 * deserialize into the small classes that follow. Provider derives from the MvvmHelpers view-model
 * base so that ProviderInterest can notify bound views. A few display-oriented properties at the
 * end carry no JSON key.
 */
using System;
using MvvmHelpers;
using Newtonsoft.Json;
using Prisalin.WellnessPortal.MyModels;

namespace LUMISOFT.MyWellnessPortal.Model
{
    public class Provider : BaseViewModel
    {
        /// <summary>
        /// Unlike the JSON-backed properties below, this one has no JSON mapping and raises a
        /// change notification, so UI bindings refresh when it is set after loading.
        /// </summary>
        public string ProviderInterest
        {
            get
            {
                return _ProviderInterest;
            }
            set
            {
                _ProviderInterest = value;
                OnPropertyChanged("ProviderInterest");
            }
        }
        private string _ProviderInterest;

        [JsonProperty("bio")]
        public string Bio { get; set; }

        [JsonProperty("providerSpecialities")]
        public ProviderSpeciality[] ProviderSpecialities { get; set; }

        [JsonProperty("providerEducations")]
        public ProviderEducations[] ProviderEducations { get; set; }

        [JsonProperty("providerCIs")]
        public ProviderCi[] ProviderCIs { get; set; }

        [JsonProperty("providerProfile")]
        public ProviderProfile[] ProviderProfile { get; set; }

        [JsonProperty("providerDepartments")]
        public ProviderDepartment[] ProviderDepartments { get; set; }

        [JsonProperty("providerLanguages")]
        public ProviderLanguage[] ProviderLanguages { get; set; }
        [JsonProperty("providerID")]
        public long ProviderId { get; set; }
        /// <summary>
        /// Typed as object, like the other object members here, so any JSON token (null, number,
        /// string or object) is accepted without a conversion error.
        /// </summary>
        [JsonProperty("code")]
        public object Code { get; set; }
        /// <summary>
        /// The key string must match the incoming JSON exactly as spelled; if no key matches,
        /// ProvderTypeId stays at 0.
        /// </summary>
        [JsonProperty("provderTypeID")]
        public long ProvderTypeId { get; set; }
        [JsonProperty("specialityID")]
        public long? SpecialityId { get; set; }
        [JsonProperty("nameInitials")]
        public string NameInitials { get; set; }
        [JsonProperty("genderID")]
        public long? GenderId { get; set; }
        [JsonProperty("lastName")]
        public string LastName { get; set; }
        [JsonProperty("firstName")]
        public string FirstName { get; set; }
        [JsonProperty("middleName")]
        public string MiddleName { get; set; }
        [JsonProperty("upn")]
        public DateTimeOffset? Upn { get; set; }
        [JsonProperty("npi")]
        public long? Npi { get; set; }
        [JsonProperty("stateLicenseNo")]
        public string StateLicenseNo { get; set; }
        [JsonProperty("dea")]
        public string Dea { get; set; }
        [JsonProperty("ein")]
        public long? Ein { get; set; }
        [JsonProperty("ssn")]
        public object Ssn { get; set; }
        [JsonProperty("address1")]
        public string Address1 { get; set; }
        [JsonProperty("address2")]
        public string Address2 { get; set; }
        [JsonProperty("zipCode")]
        public string ZipCode { get; set; }
        [JsonProperty("creationDate")]
        public DateTimeOffset? CreationDate { get; set; }
        [JsonProperty("lastUpdateDate")]
        public DateTimeOffset? LastUpdateDate { get; set; }
        [JsonProperty("lastUpdatedBy")]
        public object LastUpdatedBy { get; set; }
        [JsonProperty("isDeleted")]
        public object IsDeleted { get; set; }
        [JsonProperty("createdBy")]
        public object CreatedBy { get; set; }
        [JsonProperty("isLocked")]
        public object IsLocked { get; set; }
        [JsonProperty("lockedBy")]
        public object LockedBy { get; set; }
        [JsonProperty("practiceUserID")]
        public long? PracticeUserId { get; set; }
        [JsonProperty("contactInfo")]
        public object ContactInfo { get; set; }
        [JsonProperty("rcopiaID")]
        public object RcopiaId { get; set; }
        [JsonProperty("practiceID")]
        public long? PracticeId { get; set; }
        [JsonProperty("providerFullName")]
        public string ProviderFullName { get; set; }
        [JsonProperty("degreeDetails")]
        public string DegreeDetails { get; set; }
        [JsonProperty("url")]
        public string Url { get; set; }
        [JsonProperty("emailAddress")]
        public object EmailAddress { get; set; }
        [JsonProperty("phone")]
        public object Phone { get; set; }
        [JsonProperty("appID")]
        public Guid? AppId { get; set; }
        [JsonProperty("icdProviderID")]
        public long? IcdProviderId { get; set; }
        [JsonProperty("practice")]
        public Practices Practice { get; set; }

        /// <summary>
        /// PictureUrl, ProviderNameWithDegree, SpecialityName and Address have no JSON key and
        /// non-public setters, so Json.NET leaves them null by default until code in this assembly
        /// sets them. CityState has a public setter and would be matched by name.
        /// </summary>
        public string PictureUrl { get; internal set; }
        public string ProviderNameWithDegree { get; internal set; }
        public string CityState { get; set; }
        public string SpecialityName { get; internal set; }
        public string Address { get; internal set; }
    }

    /// <summary>
    /// This profile entry has no JsonProperty attributes, so Json.NET matches its keys to property
    /// names case-insensitively. Picture arrives as a base64 string that is decoded into bytes.
    /// </summary>
    public class ProviderProfile
    {
        public long Providerid { get; set; }
        public byte[] Picture { get; set; }
        public string BriefDescription { get; set; }
        public string Details { get; set; }
        public DateTime? CreationDate { get; set; }
        public string Userid { get; set; }
        public DateTime? LastModify { get; set; }
        public decimal? ConsultationCharges { get; set; }
        public string ProfileJSON { get; set; }
        public string picurl { get; set; }
        public string Ext { get; set; }
        public int? SlotDuration { get; set; }
        public int? InitialConsultationSlots { get; set; }
        public int? FollowupSlots { get; set; }

        /// <summary>
        /// Back-reference to the owning Provider. Serializing a graph where both sides are set
        /// raises a self-referencing loop error under Json.NET's default settings.
        /// </summary>
        public virtual Provider Provider { get; set; }
    }

    /// <summary>
    /// Links a provider to one clinical interest; the join row's own ID comes from the providerCI
    /// key.
    /// </summary>
    public class ProviderCi
    {
        /// <summary>
        /// A C# member may not share its enclosing type's name, hence the doubled property name for
        /// the providerCI key; the same applies to ClinicalInterest below.
        /// </summary>
        [JsonProperty("providerCI")]
        public long ProviderCiProviderCi { get; set; }
        [JsonProperty("providerID")]
        public long ProviderId { get; set; }
        [JsonProperty("clinicalInterestid")]
        public long ClinicalInterestid { get; set; }
        [JsonProperty("clinicalInterest")]
        public ClinicalInterest ClinicalInterest { get; set; }
    }

    public class ClinicalInterest
    {
        [JsonProperty("clinicalInterestID")]
        public long ClinicalInterestId { get; set; }
        [JsonProperty("clinicalInterest")]
        public string ClinicalInterestClinicalInterest { get; set; }
    }

    public class ProviderDepartment
    {
        [JsonProperty("providerDepartments")]
        public long ProviderDepartments { get; set; }
        [JsonProperty("providerID")]
        public long ProviderId { get; set; }
        [JsonProperty("department")]
        public string Department { get; set; }
    }

    /// <summary>
    /// LanguageId is a string here and in Language, so the join matches on a text key, not a
    /// number.
    /// </summary>
    public class ProviderLanguage
    {
        [JsonProperty("providerLanguageID")]
        public long ProviderLanguageId { get; set; }
        [JsonProperty("providerID")]
        public long ProviderId { get; set; }
        [JsonProperty("languageID")]
        public string LanguageId { get; set; }
        [JsonProperty("language")]
        public Language Language { get; set; }
    }

    public class Language
    {
        [JsonProperty("languageID")]
        public string LanguageId { get; set; }
        [JsonProperty("languageName")]
        public string LanguageName { get; set; }
    }

    /// <summary>
    /// Join between a provider and a speciality; the nested Speciality holds the readable name.
    /// </summary>
    public class ProviderSpeciality
    {
        [JsonProperty("providersSpecialityID")]
        public long ProvidersSpecialityId { get; set; }
        [JsonProperty("providerid")]
        public long Providerid { get; set; }
        [JsonProperty("specialityid")]
        public long Specialityid { get; set; }
        [JsonProperty("creationDate")]
        public object CreationDate { get; set; }
        [JsonProperty("userid")]
        public object Userid { get; set; }
        [JsonProperty("lastModify")]
        public object LastModify { get; set; }
        [JsonProperty("speciality")]
        public Speciality Speciality { get; set; }
    }

    public class Speciality
    {
        [JsonProperty("specialityID")]
        public long SpecialityId { get; set; }
        [JsonProperty("specialtyCode")]
        public object SpecialtyCode { get; set; }
        [JsonProperty("specialityName")]
        public string SpecialityName { get; set; }
        [JsonProperty("description")]
        public object Description { get; set; }
    }
}
