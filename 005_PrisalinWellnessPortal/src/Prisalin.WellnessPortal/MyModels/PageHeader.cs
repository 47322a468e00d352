namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// Header of a paged reply of the API (no member is read yet)
    /// </Detail>
    public class PageHeader
    {
    }
}
