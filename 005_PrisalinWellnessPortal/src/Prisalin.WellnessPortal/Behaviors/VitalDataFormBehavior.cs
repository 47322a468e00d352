/*
 * Wires the entry page's Done and Cancel buttons, found by name on attach, to the shared
 * observation view model. Done commits the form and passes it to SaveCommand; Cancel runs
 * CancelCommand with no parameter.
 */
using LUMISOFT.MyWellnessPortal;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.DataForm;
using System;
using Xamarin.Forms;

namespace Prisalin.WellnessPortal.Behaviors
{
    /// <summary>
    /// The data-entry form's buttons: Update commits the form and hands it to the view model to validate and save;
    /// Cancel closes the form.
    /// </summary>
    public class VitalDataFormBehavior : Behavior<ContentPage>
    {
        SfDataForm dataForm;
        SfButton done, cancel;

        protected override void OnAttachedTo(ContentPage bindable)
        {
            base.OnAttachedTo(bindable);
            dataForm = bindable.FindByName<SfDataForm>("dataForm");
            done = bindable.FindByName<SfButton>("Done");
            cancel = bindable.FindByName<SfButton>("Cancel");
            done.Clicked += OnDone;
            cancel.Clicked += OnCancel;
        }

        protected override void OnDetachingFrom(ContentPage bindable)
        {
            done.Clicked -= OnDone;
            cancel.Clicked -= OnCancel;
            base.OnDetachingFrom(bindable);
        }

        void OnDone(object sender, EventArgs e)
        {
            // The commit must come first, so the form's bound object holds the edited values
            // before SaveCommand reads them.
            dataForm.Commit();
            MyWellness.VMPatientObservationStatic.SaveCommand.Execute(dataForm);
        }

        void OnCancel(object sender, EventArgs e) => MyWellness.VMPatientObservationStatic.CancelCommand.Execute(null);
    }
}
