/*
 * Code-behind for a XAML sliding view that exposes a bindable Title and points its own bindings at
 * itself.
 */
using System.Runtime.CompilerServices;
using Prisalin.WellnessPortal.MyControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LUMISOFT.MyWellnessPortal
{
    public partial class EmptyTemplate : SlidingContentView
    {
        /// <summary>
        /// Two-way by default, so edits in a bound control write back to the source.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof (Title), typeof (string), typeof (EmptyTemplate), null, BindingMode.TwoWay);

        public string Title
        {
            get => (string) GetValue(EmptyTemplate.TitleProperty);
            set => SetValue(EmptyTemplate.TitleProperty, value);
        }

        public EmptyTemplate()
        {
            this.InitializeComponent();
            // With itself as binding context, the markup binds straight to Title.
            this.BindingContext = this;
        }
    }
}
