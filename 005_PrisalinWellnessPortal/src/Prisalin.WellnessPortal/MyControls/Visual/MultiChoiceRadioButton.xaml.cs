/*
 * Builds a Syncfusion radio group from the TriageOptions list whenever the binding context
 * changes, with one radio button per option labelled by its Description and tinted with the
 * PrimaryAppColor resource. When a button becomes checked, its option is written to the Answer of
 * the TriageQuestionnaire acting as binding context. The constructor points BindingContext at the
 * control itself before subscribing, so the group is built only when the context is changed
 * afterward.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prisalin.WellnessPortal.MyModels;

namespace Prisalin.WellnessPortal.MyControls.Visual
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiChoiceRadioButton : ContentView
    {
        public event EventHandler Clicked;


        public MultiChoiceRadioButton()
        {
            InitializeComponent();
            BindingContext = this;
            BindingContextChanged += MultiChoiceRadioButton_BindingContextChanged;
        }

        protected virtual void OnClickEvent(EventArgs e)
        {
            // Copying the delegate to a local means an unsubscribe after the null check cannot
            // leave a null handler to be invoked.
            EventHandler handler = Clicked;
            if (handler != null)
                handler(this, e);
        }

        private void MultiChoiceRadioButton_BindingContextChanged(object sender, EventArgs e)
        {
            // Each context change builds a new group and appends it to innerGrid.
            var radioGroup = new Syncfusion.XForms.Buttons.SfRadioGroup()
            {
                Spacing = 15
            };
            foreach (var item in TriageOptions)
            {
                // The option itself becomes the button's binding context, which is how
                // Check_StateChanged finds which option was picked.
                Syncfusion.XForms.Buttons.SfRadioButton check = new Syncfusion.XForms.Buttons.SfRadioButton()
                {
                    BindingContext = item
                };
                check.StateChanged += Check_StateChanged;
                check.Text = item.Description;
                // The colour is looked up in the first merged resource dictionary only, and the
                // cast expects a Color stored under that key.
                Color primaryColor = (Color)Application.Current.Resources.MergedDictionaries.FirstOrDefault()["PrimaryAppColor"];
                check.CheckedColor = primaryColor;
                radioGroup.Children.Add(check);
            }
            innerGrid.Children.Add(radioGroup);
        }

        /// <summary>
        /// Every radio button in the group shares this handler.
        /// </summary>
        void Check_StateChanged(object sender, Syncfusion.XForms.Buttons.StateChangedEventArgs e)
        {
            var model = BindingContext as TriageQuestionnaire;
            var bind = (sender as View).BindingContext as TriageOption;
            // Only the checked transition updates Answer; the uncheck that the group raises on the
            // previously selected button is ignored, so Answer holds the latest choice.
            if (e.IsChecked == true)
                model.Answer = bind;
        }

        static void TitleTextPropertyChangesd(BindableObject bindable, object oldValue, object newValue)
        {

        }
        public static readonly BindableProperty ChoicesProperty = BindableProperty.Create(
propertyName: "Choices",
returnType: typeof(IList<string>),
declaringType: typeof(MultiChoiceRadioButton),
defaultValue: new List<string>(),
defaultBindingMode: BindingMode.OneWay,
propertyChanged: TitleTextPropertyChanged);

        public IList<string> Choices
        {
            get { return (IList<string>)GetValue(ChoicesProperty); }
            set { SetValue(ChoicesProperty, value); }
        }

        public static readonly BindableProperty TriageOptionsProperty = BindableProperty.Create(
propertyName: "TriageOptions",
returnType: typeof(IList<TriageOption>),
declaringType: typeof(MultiChoiceRadioButton),
defaultValue: new List<TriageOption>(),
defaultBindingMode: BindingMode.OneWay,
propertyChanged: TitleTextPropertyChangesd);

        public IList<TriageOption> TriageOptions
        {
            get { return (IList<TriageOption>)GetValue(TriageOptionsProperty); }
            set { SetValue(TriageOptionsProperty, value); }
        }


        static void TitleTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
        }


    }
}
