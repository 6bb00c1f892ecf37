/*
 * Asks after the salary advance video whether the user understood it. The inherited continue
 * button gets the yes label, the no button runs the dashboard navigation command, and an
 * underlined play-again text runs the go-back command. Both handlers pass their command's task to
 * FireAndForgetSafeAsync with the view model's ErrorHandler instead of awaiting it. They are bound
 * on subscribe and unbound on unsubscribe.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Widget;
using Android.Graphics;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.SalaryAdvance;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.SalaryAdvance
{
    [Activity(ScreenOrientation = ScreenOrientation.Landscape)]
    public class SalaryAdvanceVideoConfirmationActivity : ActivityBase<SalaryAdvanceVideoConfirmationViewModel>
    {
        private TextView _title;
        private ButtonWithSpinner _noButton;
        private TextView _playItAgainButton;

        protected override int LayoutId => Resource.Layout.salary_advance_video_confirmation;

        protected override void FindControls()
        {
            base.FindControls();

            _title = FindViewById<TextView>(Resource.Id.title);
            _noButton = FindViewById<ButtonWithSpinner>(Resource.Id.noButton);
            _playItAgainButton = FindViewById<TextView>(Resource.Id.playItAgainButton);
        }
        
        protected override void SetupControls()
        {
            base.SetupControls();
            _title.SetText(LocalizationHelpers.GetString("SalaryAdvance_DoyouUnderstand_Text"));
            _noButton.SetText(LocalizationHelpers.GetString("SalaryAdvance_NoIdont_Text"));
            ContinueButton.SetText(LocalizationHelpers.GetString("CTA_Yes_Proceed"));
            _playItAgainButton.SetText(LocalizationHelpers.GetString("SalaryAdvance_PlayVideoagain"));

            // The earlier SetText already dereferences _playItAgainButton, so this check only
            // guards the flag change. Using |= adds underlining while keeping the paint flags
            // already set.
            if (_playItAgainButton != null)
            {
                _playItAgainButton.PaintFlags |= PaintFlags.UnderlineText;
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            _noButton.BindClick(OnDashboardNavigate);
            // Play again is mapped to OnBackNavigate, which runs GoBackAsyncCommand; this class
            // binds no separate replay command.
            _playItAgainButton.BindClick(OnBackNavigate);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _noButton.UnbindClick(OnDashboardNavigate);
            _playItAgainButton.UnbindClick(OnBackNavigate);
            base.UnsubscribeFromViewEvents();
        }

        private void OnDashboardNavigate(object sender, System.EventArgs e)
        {
            // When ViewModel or the command is null, the ?. chain short-circuits and
            // FireAndForgetSafeAsync is not called at all.
            ViewModel?.NavigateToDashboardCommand?.ExecuteAsync()
                .FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }
        
        private void OnBackNavigate(object sender, System.EventArgs e)
        {
            ViewModel?.GoBackAsyncCommand?.ExecuteAsync()
                .FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }
    }
}
