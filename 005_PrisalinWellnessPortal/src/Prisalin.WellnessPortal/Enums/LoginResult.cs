/*
 * Lists login outcomes; an unassigned LoginResult is Reject, the value 0.
 */
namespace Prisalin.WellnessPortal.Enums
{
    public enum LoginResult
    {
        Reject,
        NetworkIssue,
        PendingProfile,
        Accept,
        TokenExpired,
        Locked
    }
}
