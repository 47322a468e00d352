// Stand-in for Syncfusion's progress bars (Syncfusion.XForms.ProgressBar, paid, not served): circular and linear bars
// hold Minimum/Maximum/Progress and colours; SfStepProgressBar holds its StepViews (each with a Status) and the step
// styles per state. No drawing, no animation.
using Xamarin.Forms;

namespace Syncfusion.XForms.ProgressBar
{
    /// <summary>
    /// Only three easings are defined here, fewer than Syncfusion's EasingEffects offers.
    /// </summary>
    public enum EasingEffects { Linear, SinInOut, CubicInOut }

    public abstract class ProgressBarBase : View
    {
        public static readonly BindableProperty MinimumProperty = BindableProperty.Create(nameof(Minimum), typeof(double), typeof(ProgressBarBase), 0d);
        public static readonly BindableProperty MaximumProperty = BindableProperty.Create(nameof(Maximum), typeof(double), typeof(ProgressBarBase), 100d);
        public static readonly BindableProperty ProgressProperty = BindableProperty.Create(nameof(Progress), typeof(double), typeof(ProgressBarBase), 0d);
        public static readonly BindableProperty ProgressColorProperty = BindableProperty.Create(nameof(ProgressColor), typeof(Color), typeof(ProgressBarBase), Color.Default);
        public static readonly BindableProperty TrackColorProperty = BindableProperty.Create(nameof(TrackColor), typeof(Color), typeof(ProgressBarBase), Color.Default);
        /// <summary>
        /// EasingEffect is only stored; Syncfusion's bars use it to ease each change of Progress.
        /// </summary>
        public static readonly BindableProperty EasingEffectProperty = BindableProperty.Create(nameof(EasingEffect), typeof(EasingEffects), typeof(ProgressBarBase), EasingEffects.Linear);

        public double Minimum { get => (double)GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }
        public double Maximum { get => (double)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
        public double Progress { get => (double)GetValue(ProgressProperty); set => SetValue(ProgressProperty, value); }
        public Color ProgressColor { get => (Color)GetValue(ProgressColorProperty); set => SetValue(ProgressColorProperty, value); }
        public Color TrackColor { get => (Color)GetValue(TrackColorProperty); set => SetValue(TrackColorProperty, value); }
        public EasingEffects EasingEffect { get => (EasingEffects)GetValue(EasingEffectProperty); set => SetValue(EasingEffectProperty, value); }
    }

    public class SfLinearProgressBar : ProgressBarBase { }

    public class SfCircularProgressBar : ProgressBarBase
    {
        public static readonly BindableProperty GapWidthProperty = BindableProperty.Create(nameof(GapWidth), typeof(double), typeof(SfCircularProgressBar), 0d);
        /// <summary>
        /// ShowProgressValue is only stored; Syncfusion's circular bar uses it to show the progress
        /// value as text at its centre.
        /// </summary>
        public static readonly BindableProperty ShowProgressValueProperty = BindableProperty.Create(nameof(ShowProgressValue), typeof(bool), typeof(SfCircularProgressBar), true);

        public double GapWidth { get => (double)GetValue(GapWidthProperty); set => SetValue(GapWidthProperty, value); }
        public bool ShowProgressValue { get => (bool)GetValue(ShowProgressValueProperty); set => SetValue(ShowProgressValueProperty, value); }
    }

    public enum StepStatus { NotStarted, InProgress, Completed }

    /// <summary>The state a StepStyle applies to (type argument of StepStyle).</summary>
    public abstract class StepState { }
    public sealed class NotStartedStepState : StepState { }
    public sealed class InProgressStepState : StepState { }
    public sealed class CompletedStepState : StepState { }

    public class StepStyle<TState> : BindableObject where TState : StepState
    {
        public static readonly BindableProperty MarkerFillColorProperty = BindableProperty.Create(nameof(MarkerFillColor), typeof(Color), typeof(StepStyle<TState>), Color.Default);
        public static readonly BindableProperty MarkerStrokeColorProperty = BindableProperty.Create(nameof(MarkerStrokeColor), typeof(Color), typeof(StepStyle<TState>), Color.Default);
        public static readonly BindableProperty ProgressLineColorProperty = BindableProperty.Create(nameof(ProgressLineColor), typeof(Color), typeof(StepStyle<TState>), Color.Default);
        public static readonly BindableProperty TrackColorProperty = BindableProperty.Create(nameof(TrackColor), typeof(Color), typeof(StepStyle<TState>), Color.Default);

        public Color MarkerFillColor { get => (Color)GetValue(MarkerFillColorProperty); set => SetValue(MarkerFillColorProperty, value); }
        public Color MarkerStrokeColor { get => (Color)GetValue(MarkerStrokeColorProperty); set => SetValue(MarkerStrokeColorProperty, value); }
        public Color ProgressLineColor { get => (Color)GetValue(ProgressLineColorProperty); set => SetValue(ProgressLineColorProperty, value); }
        public Color TrackColor { get => (Color)GetValue(TrackColorProperty); set => SetValue(TrackColorProperty, value); }
    }

    public class StepView : View
    {
        public static readonly BindableProperty PrimaryTextProperty = BindableProperty.Create(nameof(PrimaryText), typeof(string), typeof(StepView), null);
        public static readonly BindableProperty StatusProperty = BindableProperty.Create(nameof(Status), typeof(StepStatus), typeof(StepView), StepStatus.NotStarted);

        public string PrimaryText { get => (string)GetValue(PrimaryTextProperty); set => SetValue(PrimaryTextProperty, value); }
        public StepStatus Status { get => (StepStatus)GetValue(StatusProperty); set => SetValue(StatusProperty, value); }
    }

    /// <summary>The steps are its Children (StepView); a step's Status says which of the three styles it shows.</summary>
    public class SfStepProgressBar : Layout<StepView>
    {
        /// <summary>
        /// The three step styles default to null here and are only stored; Syncfusion's step
        /// progress bar colours each step's marker and lines from the style matching its Status.
        /// </summary>
        public static readonly BindableProperty NotStartedStepStyleProperty = BindableProperty.Create(nameof(NotStartedStepStyle), typeof(StepStyle<NotStartedStepState>), typeof(SfStepProgressBar), null);
        public static readonly BindableProperty InProgressStepStyleProperty = BindableProperty.Create(nameof(InProgressStepStyle), typeof(StepStyle<InProgressStepState>), typeof(SfStepProgressBar), null);
        public static readonly BindableProperty CompletedStepStyleProperty = BindableProperty.Create(nameof(CompletedStepStyle), typeof(StepStyle<CompletedStepState>), typeof(SfStepProgressBar), null);

        public StepStyle<NotStartedStepState> NotStartedStepStyle { get => (StepStyle<NotStartedStepState>)GetValue(NotStartedStepStyleProperty); set => SetValue(NotStartedStepStyleProperty, value); }
        public StepStyle<InProgressStepState> InProgressStepStyle { get => (StepStyle<InProgressStepState>)GetValue(InProgressStepStyleProperty); set => SetValue(InProgressStepStyleProperty, value); }
        public StepStyle<CompletedStepState> CompletedStepStyle { get => (StepStyle<CompletedStepState>)GetValue(CompletedStepStyleProperty); set => SetValue(CompletedStepStyleProperty, value); }
    }
}
