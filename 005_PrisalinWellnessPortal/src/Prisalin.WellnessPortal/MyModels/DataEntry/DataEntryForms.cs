namespace Prisalin.WellnessPortal.MyModels.DataEntry
{
    /// <summary>
    /// A data-entry form of ALDANIXDataEntryForm (no member is read yet)
    /// </summary>
    public class DataEntryForms
    {
    }
}
