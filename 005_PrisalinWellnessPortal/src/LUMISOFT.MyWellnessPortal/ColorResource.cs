/*
 * A color code paired with a sequence number, held as plain settable properties.
 */
namespace LUMISOFT.MyWellnessPortal
{
    public class ColorResource
    {
        public int SeqID { get; set; }
        public string ColorCode { get; set; }
    }
}
