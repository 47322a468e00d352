namespace Prisalin.WellnessPortal.MyModels
{
    /// <Detail>
    /// The credentials of the active user (no member is read yet)
    /// </Detail>
    public class UserCredential
    {
    }
}
