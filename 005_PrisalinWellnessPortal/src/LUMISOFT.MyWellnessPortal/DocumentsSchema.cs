using System;

namespace LUMISOFT.MyWellnessPortal
{
    /// <Detail>
    /// A document of the patient (report, image, video): kept on the device and sent to the portal
    /// </Detail>
    public class DocumentsSchema
    {
        public Guid DocumentId { get; set; }
        /// <summary>
        /// The viewer appends this directly to DocumentId to name the cached copy. It plays the
        /// document as video when this contains "mp4" or "MOV".
        /// </summary>
        public string DocumentExtention { get; set; }
        public string Path { get; set; }
        public string DocumentName { get; set; }
        public long PatientDemographicsId { get; set; }
        public int DocumentCatId { get; set; }
        public int GroupID { get; set; }
        public int? DocumentTypeId { get; set; }
        public string SubGroupName { get; set; }
        public string GroupName { get; set; }
        public DateTime CreationDateTime { get; set; }
        public long CreatedBy { get; set; }
        public string Comments { get; set; }
    }
}
