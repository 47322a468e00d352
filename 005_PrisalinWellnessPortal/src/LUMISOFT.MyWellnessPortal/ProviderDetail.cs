/*
 * Extends Provider with a Speciality; the constructor adds no setup of its own.
 */
using LUMISOFT.MyWellnessPortal.Model;

namespace LUMISOFT.MyWellnessPortal
{
    public class ProviderDetail : Provider
    {
        public ProviderDetail()
        {

        }

        public Speciality Speciality { get; set; }
    }
}
