using LUMISOFT.MyWellnessPortal;
using System;
using System.Collections.ObjectModel;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Document list arguments class
    /// </Detail>
    public class DocumentsListArgs : EventArgs
    {
        /// <Detail>
        /// Document Collections Property
        /// </Detail>
        private readonly ObservableCollection<DocumentsSchema> documents;
        /// <Detail>
        /// Document Collections Property
        /// </Detail>
        public ObservableCollection<DocumentsSchema> Documents { get { return documents; } }
        /// <Detail>
        /// Member constructor for initializing member variable
        /// </Detail>
        public DocumentsListArgs(ObservableCollection<DocumentsSchema> Documents)
        {
            // Stores the reference, not a copy. Items a handler adds or removes change the
            // sender's collection and raise its collection events.
            documents = Documents;
        }
    }
}
