using MvvmHelpers;
using Syncfusion.XForms.ProgressBar;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// DocumentUploadStatus class
    /// </Detail>
    public class DocumentUploadStatus : BaseViewModel
    {
        /// <Detail>
        /// DocumentUploadStatus class property
        /// </Detail>
        private StepStatus _UploadDate;
        /// <Detail>
        /// UploadDate property
        /// </Detail>
        public StepStatus UploadDate
        {
            get { return _UploadDate; }
            // The setters below notify on every assignment, even when the value is unchanged.
            // nameof keeps the names in step with renames.
            set 
            { 
                _UploadDate = value;
                // Raised so that bindings on the upload step indicator refresh when its StepStatus
                // changes.
                OnPropertyChanged(nameof(this.UploadDate));
            }
        }
        /// <Detail>
        /// DocumentUploadStatus class property
        /// </Detail>
        private StepStatus _DocumentType;
        /// <Detail>
        /// Document Type property
        /// </Detail>
        public StepStatus DocumentType
        {
            get { return _DocumentType; }
            set 
            { 
                _DocumentType = value;
                // Same notification rule as UploadDate.
                OnPropertyChanged(nameof(this.DocumentType));
            }
        }
        /// <Detail>
        /// DocumentUploadStatus class property
        /// </Detail>
        private StepStatus _Report;
        /// <Detail>
        /// Report property
        /// </Detail>
        public StepStatus Report
        {
            get { return _Report; }
            set 
            { 
                _Report = value;
                // Same notification rule as UploadDate.
                OnPropertyChanged(nameof(this.Report));
            }
        }
    }
}
