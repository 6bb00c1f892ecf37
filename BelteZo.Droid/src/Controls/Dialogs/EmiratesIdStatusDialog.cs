/*
 * Shows a status dialog for an Emirates ID and reports the user's choice through the
 * TaskCompletionSource passed in. The constructor fixes the status, treating null or blank as
 * Missing. SetupControls then fills the title, subtitle, image and button text for that status,
 * and a button click picks Ok or Cancel before dismissing. Status strings are matched
 * case-sensitively against EmiratesIdStatus member names.
 */
using System.Threading.Tasks;
using Android.Content;
using Android.Text;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Droid.Helpers;
using BelteZo.Models.Consts;
using BelteZo.Localization;
using DialogResponse = BelteZo.Models.Consts.DialogResponse;

namespace BelteZo.Droid.Controls.Dialogs
{
	public class EmiratesIdStatusDialog : DialogBase
	{
		protected override int LayoutId => Resource.Layout.customDialog_EmiratesIdStatus;

		/// <summary>
		/// The value given to the task on dismissal; only the continue button changes it.
		/// </summary>
		private DialogResponse _executeActionAfterDismiss;
		private readonly string _emiratesIdStatus;
		/// <summary>
		/// Shared with the caller that awaits the answer. It is cleared on dispose, after which
		/// Dismiss completes nothing.
		/// </summary>
		private TaskCompletionSource<DialogResponse> _taskCompletionSource;
		/// <summary>
		/// Only the exact value "SalaryAdvance" changes the subtitle; any other value, null
		/// included, gets the default text.
		/// </summary>
		private string _kycReason;

		private TextView _titleTextView;
		private TextView _subtitleTextView;
		private AppCompatImageView _emiratesIdStatusImageView;
		private ButtonWithSpinner _continueButton;

		public override void Dismiss()
		{
			// The first dismissal sets the result, so closing the dialog any way other than the
			// button completes the task with the default response, Cancel.
			_taskCompletionSource?.TrySetResult(_executeActionAfterDismiss);
			base.Dismiss();
		}

		public EmiratesIdStatusDialog(Context context, TaskCompletionSource<DialogResponse> taskCompletionSource, string emiratesIdStatus, string kycReason)
			: base(context)
		{
			_taskCompletionSource = taskCompletionSource;
			_emiratesIdStatus = emiratesIdStatus;
			_kycReason = kycReason;

			// Blank input becomes Missing, so SetupControls always has a case to fill the controls
			// for.
			if (string.IsNullOrWhiteSpace(_emiratesIdStatus))
			{
				_emiratesIdStatus = nameof(EmiratesIdStatus.Missing);
			}
		}

		protected override void FindControls()
		{
			base.FindControls();

			_titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
			_subtitleTextView = FindViewById<TextView>(Resource.Id.subtitleTextView);
			_emiratesIdStatusImageView = FindViewById<AppCompatImageView>(Resource.Id.emiratesIdStatusImageView);
			_continueButton = FindViewById<ButtonWithSpinner>(Resource.Id.continueButton);
		}

		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();

			_continueButton.BindClick(ContinueButtonOnClick);
		}

		protected override void UnsubscribeFromViewEvents()
		{
			// Unbinds before base cleanup, the reverse of the subscribe order.
			_continueButton.UnbindClick(ContinueButtonOnClick);

			base.UnsubscribeFromViewEvents();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_titleTextView = null;
				_subtitleTextView = null;
				_emiratesIdStatusImageView = null;
				_continueButton = null;

				_taskCompletionSource = null;
				_kycReason = null;
			}

			base.Dispose(disposing);
		}

		protected override void SetupControls()
		{
			// Any status other than the four named here leaves the controls as the layout defines
			// them.
			switch (_emiratesIdStatus)
			{
				case nameof(EmiratesIdStatus.Validating):
					SetupEmiratesIdValidating();
					break;
				case nameof(EmiratesIdStatus.Missing):
					SetupEmiratesIdMissing();
					break;
				case nameof(EmiratesIdStatus.Expired):
				case nameof(EmiratesIdStatus.ValidUpdatable):
					SetupEmiratesIdNeedsUpdate();
					break;
			}
		}

		private void ContinueButtonOnClick(object sender, System.EventArgs e)
		{
			// Reset first, so that Validating or an unrecognised status returns Cancel; only
			// Missing, Expired and ValidUpdatable return Ok.
			_executeActionAfterDismiss = DialogResponse.Cancel;

			switch (_emiratesIdStatus)
			{
				case nameof(EmiratesIdStatus.Missing):
				case nameof(EmiratesIdStatus.Expired):
				case nameof(EmiratesIdStatus.ValidUpdatable):
					_executeActionAfterDismiss = DialogResponse.Ok;
					break;
			}

			// Going through the overridden Dismiss hands the value chosen above to the awaiting
			// caller.
			Dismiss();
		}

		private void SetupEmiratesIdValidating()
		{
			_titleTextView.SetText(LocalizationHelpers.GetString("Validating_Details"));
			_subtitleTextView.SetText(LocalizationHelpers.GetString("RMT_Dialog_Pending_Details"));
			_emiratesIdStatusImageView.SetImageResource(Resource.Drawable.svg_emirates_id_pending);
			_continueButton.SetText(LocalizationHelpers.GetString("CTA_OkGotIt"));
		}

		private void SetupEmiratesIdMissing()
		{
			if (_kycReason == "SalaryAdvance")
				_subtitleTextView.SetText(LocalizationHelpers.GetString("SalaryAdvance_KYC_Add_Instructions"));
			else
				_subtitleTextView.SetText(LocalizationHelpers.GetString("RMT_Dialog_Missing_Details"));
			_emiratesIdStatusImageView.SetImageResource(Resource.Drawable.svg_emirates_id_missing);
			_continueButton.SetText(LocalizationHelpers.GetString("Add_Emirates_Id"));

			// The title is two styled spans joined by a newline: the first in colorPrimary and the
			// second in colorWhite, both at size 32. It is skipped if the title view was not
			// found.
			if (_titleTextView != null)
			{
				var text = SpannableHelpers.GetFormattedText(Context, Resource.Font.poppins_medium, LocalizationHelpers.GetString("Add_Your_Uppercase"),
					Resource.Color.colorPrimary, 32);
				var textEid = SpannableHelpers.GetFormattedText(Context, Resource.Font.poppins_medium, LocalizationHelpers.GetString("EmiratesID"),
					Resource.Color.colorWhite, 32);

				var titleText = SpannableHelpers.Concat(text, new Java.Lang.String(System.Environment.NewLine), textEid);
				_titleTextView.SetTextFormatted(titleText);
			}
		}

		/// <summary>
		/// Shares the image and subtitle logic with the Missing case; only the title prefix and
		/// button text differ.
		/// </summary>
		private void SetupEmiratesIdNeedsUpdate()
		{
			if (_kycReason == "SalaryAdvance")
				_subtitleTextView.SetText(LocalizationHelpers.GetString("SalaryAdvance_KYC_Add_Instructions"));
			else
				_subtitleTextView.SetText(LocalizationHelpers.GetString("RMT_Dialog_Missing_Details"));

			_emiratesIdStatusImageView.SetImageResource(Resource.Drawable.svg_emirates_id_missing);
			_continueButton.SetText(LocalizationHelpers.GetString("KYC_UpdateEmiratesId"));

			if (_titleTextView != null)
			{
				var text = SpannableHelpers.GetFormattedText(Context, Resource.Font.poppins_medium, LocalizationHelpers.GetString("SalaryAdvance_Update_Your_Uppercase"),
					Resource.Color.colorPrimary, 32);
				var textEid = SpannableHelpers.GetFormattedText(Context, Resource.Font.poppins_medium, LocalizationHelpers.GetString("EmiratesID"),
					Resource.Color.colorWhite, 32);

				var titleText = SpannableHelpers.Concat(text, new Java.Lang.String(System.Environment.NewLine), textEid);
				_titleTextView.SetTextFormatted(titleText);
			}
		}
	}
}
