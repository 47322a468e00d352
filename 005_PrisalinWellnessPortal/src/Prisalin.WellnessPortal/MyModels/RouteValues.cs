/*
 * Holds a single route id, used as ActionDetailsTelemessanger's RouteValues.
 */
namespace Prisalin.WellnessPortal.MyModels
{
    public class RouteValues
    {
        public int id { get; set; }
    }
}
