/*
 * Builds a calorie gauge tile: the constructor sets the heading and details labels and binds the
 * gauge's marker, range pointer and header to one property path given by reading, resolved against
 * the shared body-weight view model.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prisalin.WellnessPortal.MyControls;
using Syncfusion.SfGauge.XForms;
using LUMISOFT.MyWellnessPortal;
using Prisalin.WellnessPortal.Converters;
using Prisalin.WellnessPortal.MyViews.My_Vitals.MyBodyWeight.CalorieTiles;

namespace Prisalin.WellnessPortal.MyViews.My_Vitals.MyBodyWeight.CalorieTiles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalorieNeed : TileContentView
    {
        public CalorieNeed(string reading, string Heading, string Details)
        {
            InitializeComponent();
            try
            {
                HeadingLbl.Text = Heading;

                CalorieConverter CalorieConveterKey = new CalorieConverter();
                // Only the marker pointer goes through CalorieConverter; the header text and range
                // pointer take the raw value.
                var BindingTogauge = new Binding(reading) { Converter = CalorieConveterKey };
                var BindingToheadding = new Binding(reading);
                var BindingToRange = new Binding(reading);

                CalorieReading.SetBinding(MarkerPointer.ValueProperty, BindingTogauge);

                // Errors here are caught on their own, so Detailslbl and the binding context are
                // still set.
                try
                {
                    InnerHeaderReading.SetBinding(Header.TextProperty, BindingToheadding);

                    CalorieRangeReading.SetBinding(RangePointer.ValueProperty, BindingToRange);
                }
                catch (Exception)
                {
                }

                Detailslbl.Text = Details;

                // All three bindings resolve their reading path against this shared object.
                this.BindingContext = MyWellness.VMBodyWeightStatic;
            }
            catch (Exception)
            {
            }
        }
    }
}
