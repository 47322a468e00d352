namespace LUMISOFT.MyWellnessPortal
{
    /// <summary>
    /// An item of the app's drop-down lists (document types, smoking status …), kept in DropDownItemStorage.
    /// </summary>
    public class DropDownItem
    {
        public int DocumentTypeID { get; set; }
        public int DocumentCatID { get; set; }
        public int GroupID { get; set; }
        /// <summary>
        /// Same names as GroupID and SubGroupName in DocumentsSchema.
        /// </summary>
        public string SubGroupName { get; set; }
        public string ExternalID { get; set; }
    }
}
