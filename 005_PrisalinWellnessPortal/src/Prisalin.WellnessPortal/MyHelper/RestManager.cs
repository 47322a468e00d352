/*
 * Names the two write modes, POST and PUT; an unassigned TransactionMode is POST.
 */
using System.Net.Http;

namespace Prisalin.WellnessPortal.MyHelper
{
    public enum TransactionMode
    {
        POST,
        PUT
    }
}
