/*
 * Shows the payslips screen for a user without a subscription. FindControls locates the title,
 * subtitle and image, and SetupControls fills them once with localized strings and a fixed
 * drawable. The activity adds no bindings, event handlers or view model updates of its own.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

using AndroidX.AppCompat.Widget;

using BelteZo.Core.Modules.HR.Payslips;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.HR.Payslips
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class PayslipsNotSubscribedActivity : ActivityBase<PayslipsNotSubscribedViewModel>
	{
		#region Private Fields

		private TextView _emptyPayslipsTitleTextView;
		private TextView _emptyPayslipsSubtitleTextView;
		private AppCompatImageView _emptyPayslipsImageView;

		#endregion

		#region Protected Properties

		protected override int LayoutId => Resource.Layout.activity_payslip_not_subscribed;

		#endregion

		#region Override Methods

		protected override void OnCreate(Bundle savedInstanceState)
		{
			// Adds nothing beyond the base OnCreate.
			base.OnCreate(savedInstanceState);
		}

		protected override void FindControls()
		{
			base.FindControls();

			_emptyPayslipsTitleTextView = FindViewById<TextView>(Resource.Id.EmptyPayslipsTitleTextView);
			_emptyPayslipsSubtitleTextView = FindViewById<TextView>(Resource.Id.EmptyPayslipsSubtitleTextView);
			_emptyPayslipsImageView = FindViewById<AppCompatImageView>(Resource.Id.EmptyPayslipsImageView);
		}

		/// <summary>
		/// The texts and image are set only during setup and are not refreshed on later view model
		/// changes.
		/// </summary>
		protected override void SetupControls()
		{
			base.SetupControls();

			UIHelpers.SetText(_emptyPayslipsTitleTextView, LocalizationHelpers.GetString("HR_EmptyPayslipsTitle"));
			UIHelpers.SetText(_emptyPayslipsSubtitleTextView, LocalizationHelpers.GetString("HR_EmptyPayslipsSubtitle"));

			ImageHelpers.SetImageResourceEx(_emptyPayslipsImageView, this, Resource.Drawable.ic_payslips_not_subscribed);
		}

		#endregion
	}
}
