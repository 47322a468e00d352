/*
 * Compiled XAML tile that binds to the static VMBodyWeightStatic value, keeping no binding context
 * if reading it throws.
 */
namespace Prisalin.WellnessPortal.MyViews.My_Vitals.MyBodyWeight.Calories
{
	using global::System;
	using global::Xamarin.Forms;
	using global::Xamarin.Forms.Xaml;
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MyBMI : Prisalin.WellnessPortal.MyControls.TileContentView
	{
		public MyBMI()
		{
			InitializeComponent();
			// Any exception while reading the static value is swallowed, so the tile still
			// constructs.
			try
			{
				this.BindingContext = LUMISOFT.MyWellnessPortal.MyWellness.VMBodyWeightStatic;
			}
			catch (Exception)
			{
				// ignored
			}
		}
	}
}
