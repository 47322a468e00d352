/*
 * Declares one operation that shares a Syncfusion chart under a given file name.
 */
namespace LUMISOFT.MyWellnessPortal.My_Interfaces
{
    using Syncfusion.SfChart.XForms;
    public interface IChartDependencyService
    {
        void Share(string filename, SfChart chart);
    }
}
