/*
 * Holds one education item: a short and a long description, a link and a System.Drawing.Color, all
 * as plain properties with no change notification.
 */
using System.Drawing;

namespace LUMISOFT.MyWellnessPortal.Model
{
    /// <summary>
    /// MODEL : PatientEducation
    /// DESCRIPTION : PatientEducation Model
    /// </summary>
    public class PatientEducation
    {
        public string Description { get; set; }

        public PatientEducation()
        {

        }
        public System.Drawing.Color ColorCode { get; set; }
        public string LongDescription { get; set; }
        public string URL { get; set; }
    }
}
