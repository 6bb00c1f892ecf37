/*
 * Shows a dialog about the user's RMT profile status and reports the user's choice through a
 * caller-supplied TaskCompletionSource. The constructor stores the status, with a blank status
 * treated as "Missing", and the KYC reason. The base OnCreate then calls SetupControls, which
 * fills the title, subtitle, image and button for that status. Pressing continue records a
 * DialogResponse and dismisses, and Dismiss completes the task, so the caller awaits the task
 * rather than listening for events.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Consts;
using DialogResponse = BelteZo.Models.Consts.DialogResponse;

namespace BelteZo.Droid.Controls.Dialogs
{
    public class RMTDialog : DialogBase
    {
        private readonly string _rmtStatus;

        /// <summary>
        /// Supplied and awaited by the caller. It is completed in Dismiss and set to null in
        /// Dispose, after which Dismiss skips completing it.
        /// </summary>
        private TaskCompletionSource<DialogResponse> _taskCompletionSource;
        private string _kycReason;

        /// <summary>
        /// Holds the default DialogResponse until continue is pressed, so closing the dialog any
        /// other way reports that default.
        /// </summary>
        private DialogResponse _executeActionAfterDismiss;

        #region Controls

        private TextView _titleTextView;
        private TextView _subtitleTextView;
        private AppCompatImageView _rmtImageView;
        private ButtonWithSpinner _continueButton;
        #endregion
        protected override int LayoutId => Resource.Layout.v_rmt_dialog;

        public RMTDialog(Context context, TaskCompletionSource<DialogResponse> taskCompletionSource, string rmtStatus, string kycReason)
            : base(context)
        {
            _taskCompletionSource = taskCompletionSource;
            _rmtStatus = rmtStatus;
            _kycReason = kycReason;

            // A null or whitespace status becomes "Missing". The dialog then shows the add-ID
            // content, and continue reports Ok.
            if (string.IsNullOrWhiteSpace(_rmtStatus))
            {
                _rmtStatus = "Missing";
            }
        }

        public override void Dismiss()
        {
            // Completes the awaiting task with the chosen response; the default value is used if
            // dismissed without pressing continue. Only the first dismiss sets the result; later
            // ones leave the already completed task as it is.
            _taskCompletionSource?.TrySetResult(_executeActionAfterDismiss);

            // base.Dismiss removes the continue and close handlers before closing the window. The
            // result is already set at that point.
            base.Dismiss();
        }

        #region DialogBase
        protected override void FindControls()
        {
            base.FindControls();

            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _subtitleTextView = FindViewById<TextView>(Resource.Id.subtitleTextView);
            _rmtImageView = FindViewById<AppCompatImageView>(Resource.Id.rmtImageView);
            _continueButton = FindViewById<ButtonWithSpinner>(Resource.Id.continueButton);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            UIHelpers.BindClick(_continueButton, ContinueButtonOnClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            // Handlers are removed in the reverse order from SubscribeToViewEvents: continue
            // first, then the base close button.
            UIHelpers.UnbindClick(_continueButton, ContinueButtonOnClick);

            base.UnsubscribeFromViewEvents();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _titleTextView = null;
                _subtitleTextView = null;
                _rmtImageView = null;
                _continueButton = null;
                _taskCompletionSource = null;
                _kycReason = null;
            }

            base.Dispose(disposing);
        }

        protected override void SetupControls()
        {
            // Only Pending, Missing and Expired change the layout. Any other status, such as
            // "Created", leaves the layout's own texts and image as they are.
            switch (_rmtStatus)
            {
                case "Pending":
                    SetupRmtProfilePending();
                    break;
                case "Missing":
                    SetupRmtProfileMissing();
                    break;
                case "Expired":
                    SetupRmtProfileExpired();
                    break;
            }
        }
        #endregion

        #region Control - Events
        private void ContinueButtonOnClick(object sender, EventArgs e)
        {
            // Missing and Expired report Ok; Created, Pending and every other status report
            // Cancel. For example, "Expired" sets Ok, and Dismiss then completes the task with Ok.
            switch (_rmtStatus)
            {
                case "Created":
                case "Pending":
                    _executeActionAfterDismiss = DialogResponse.Cancel;
                    break;
                case "Missing":
                case "Expired":
                    _executeActionAfterDismiss = DialogResponse.Ok;
                    break;
                default:
                    _executeActionAfterDismiss = DialogResponse.Cancel;
                    break;
            }

            // Goes through this class's Dismiss override, which is where the recorded response
            // reaches the task.
            Dismiss();
        }
        #endregion
        /// <summary>
        /// Pending shows the pending image and an acknowledgement button, and sets both the title
        /// and the subtitle as plain text.
        /// </summary>
        private void SetupRmtProfilePending()
        {
            UIHelpers.SetText(_titleTextView, LocalizationHelpers.GetString("Validating_Details"));
            UIHelpers.SetText(_subtitleTextView, LocalizationHelpers.GetString("RMT_Dialog_Pending_Details"));
            _rmtImageView.SetImageResource(Resource.Drawable.rmt_pending);
            UIHelpers.SetText(_continueButton, LocalizationHelpers.GetString("CTA_OkGotIt"));
        }

        private void SetupRmtProfileExpired()
        {
            // The switch compares strings exactly. A null or unlisted reason falls to the generic
            // missing-details subtitle.
            switch (_kycReason)
            {
                case "SalaryAdvance":
                    UIHelpers.SetText(_subtitleTextView, LocalizationHelpers.GetString("SalaryAdvance_KYC_Add_Instructions"));
                    break;
                case "MoneyTransfer":
                    UIHelpers.SetText(_subtitleTextView, LocalizationHelpers.GetString("MT_ExpiredEIDUpdateMessage"));
                    break;
                default:
                    UIHelpers.SetText(_subtitleTextView, LocalizationHelpers.GetString("RMT_Dialog_Missing_Details"));
                    break;
            }

            _rmtImageView.SetImageResource(Resource.Drawable.rmt_missing);
            UIHelpers.SetText(_continueButton, LocalizationHelpers.GetString("KYC_UpdateEmiratesId"));

            // The title has two lines: a first span, a newline, and an EmiratesID span, in the
            // same font and size. It is built as spannable text, so each line can take its own
            // colour.
            if (_titleTextView != null)
            {
                // For MoneyTransfer, both lines use the mine-shaft colour and the update wording.
                // For every other reason, the first line is red and uses the add wording.
                if (_kycReason.EqualsCI("MoneyTransfer"))
                {
                    var updateSpan =
                        SpannableHelpers.GetFormattedText(Context, Resource.Font.Montserrat_Medium,
                            LocalizationHelpers.GetString("Update_Your_Uppercase"), Resource.Color.c_mine_shaft, 32, false);
                    var eidSpan = SpannableHelpers.GetFormattedText(Context, Resource.Font.Montserrat_Medium,
                        LocalizationHelpers.GetString("EmiratesID"), Resource.Color.c_mine_shaft, 32, false);
                    var span = SpannableHelpers.Concat(updateSpan, new Java.Lang.String(System.Environment.NewLine), eidSpan);
                    UIHelpers.SetTextFormatted(_titleTextView, span);
                }
                else
                {
                    var addSpan =
                        SpannableHelpers.GetFormattedText(Context, Resource.Font.Montserrat_Medium,
                            LocalizationHelpers.GetString("Add_Your_Uppercase"), Resource.Color.c_red_1, 32, false);
                    var eidSpan = SpannableHelpers.GetFormattedText(Context, Resource.Font.Montserrat_Medium,
                        LocalizationHelpers.GetString("EmiratesID"), Resource.Color.c_mine_shaft, 32, false);
                    var span = SpannableHelpers.Concat(addSpan, new Java.Lang.String(System.Environment.NewLine), eidSpan);
                    UIHelpers.SetTextFormatted(_titleTextView, span);
                }
            }
        }

        /// <summary>
        /// Missing works like Expired with three differences: it has no MoneyTransfer subtitle, its
        /// button uses the add-ID text, and its title always uses the red add wording.
        /// </summary>
        private void SetupRmtProfileMissing()
        {
            switch (_kycReason)
            {
                case "SalaryAdvance":
                    UIHelpers.SetText(_subtitleTextView, LocalizationHelpers.GetString("SalaryAdvance_KYC_Add_Instructions"));
                    break;
                default:
                    UIHelpers.SetText(_subtitleTextView, LocalizationHelpers.GetString("RMT_Dialog_Missing_Details"));
                    break;
            }

            _rmtImageView.SetImageResource(Resource.Drawable.rmt_missing);
            UIHelpers.SetText(_continueButton, LocalizationHelpers.GetString("Add_Emirates_Id"));

            if (_titleTextView != null)
            {
                var addSpan =
                    SpannableHelpers.GetFormattedText(Context, Resource.Font.Montserrat_Medium,
                        LocalizationHelpers.GetString("Add_Your_Uppercase"), Resource.Color.c_red_1, 32, false);
                var eidSpan = SpannableHelpers.GetFormattedText(Context, Resource.Font.Montserrat_Medium,
                    LocalizationHelpers.GetString("EmiratesID"), Resource.Color.c_mine_shaft, 32, false);
                var span = SpannableHelpers.Concat(addSpan, new Java.Lang.String(System.Environment.NewLine), eidSpan);
                UIHelpers.SetTextFormatted(_titleTextView, span);
            }
        }
    }
}
