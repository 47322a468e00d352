using LUMISOFT.MyWellnessPortal;
using System;

namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Argument class for documents schema
    /// </Detail>
    public class DocumentsSchemaArgs : EventArgs
    {
        private readonly DocumentsSchema documents;
        private readonly string path;
        /// <Detail>
        /// Documents property
        /// </Detail>
        public DocumentsSchema Documents { get { return documents; } }
        /// <Detail>
        /// Path URL property
        /// </Detail>
        public string Path { get { return path; } }
        /// <Detail>
        /// Member constructor for initializing member variable
        /// </Detail>
        public DocumentsSchemaArgs(DocumentsSchema Documents, string Path)
        {
            // Both values are stored as given; the path is neither checked nor normalised. The
            // schema object is shared with the sender, not copied.
            documents = Documents;
            path = Path;
        }
    }
}
