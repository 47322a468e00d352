/*
 * A language as a code and a display name, filled from the Languages endpoint by
 * VMPatientEducationalResource.
 */
namespace LUMISOFT.MyWellnessPortal.Model
{
    public class LanguageList
    {
        public string LanguageCode { get; set; }
        public string LanguageName { get; set; }
    }
}
