// Stand-in for Syncfusion.Pdf.Grid (Syncfusion Essential PDF, paid, not served): only the grid's layout format is used, as a
// setting with no grid to lay out.
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf.Grid
{
    public class PdfGridLayoutFormat
    {
        public PdfLayoutType Layout { get; set; } = PdfLayoutType.Paginate;
    }
}
