/*
 * Shows one saved beneficiary row: name, formatted phone number, provider logo and a recharge
 * button. FindControls looks up the views, SetupControls fills them when Data is a beneficiary,
 * and ClearControls empties the two text views. A tap on the row and a tap on the button both run
 * the same command with the bound beneficiary, without awaiting it.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers;
using BelteZo.Droid.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;

namespace BelteZo.Droid.Core.MobileRecharge
{
	public class MobileRechargeBeneficiaryV2ViewHolder : ViewHolderBase
	{
		#region Fields
		TextView _nameTextView;
		TextView _phoneNumberTextView;
		AppCompatImageView _providerLogoImageView;
		AppCompatButton _rechargeNowButton;
		IAsyncCommand<MobileRechargeBeneficiary> _rechargeNowAsyncCommand;
		Context _context;
		#endregion

		#region Constructor(s)
		public MobileRechargeBeneficiaryV2ViewHolder(Context context, View itemView, IAsyncCommand<MobileRechargeBeneficiary> rechargeNowAsyncCommand) : base(itemView)
		{
			_context = context;

			_rechargeNowAsyncCommand = rechargeNowAsyncCommand;
		}
		#endregion

		#region Control(s) Setup
		protected override void FindControls(View view)
		{
			base.FindControls(view);

			_nameTextView = view.FindViewById<TextView>(Resource.Id.bimori_name_text_view);
			_phoneNumberTextView = view.FindViewById<TextView>(Resource.Id.bimori_phonenumber_text_view);
			_providerLogoImageView = view.FindViewById<AppCompatImageView>(Resource.Id.bimori_provider_logo_image);
			_rechargeNowButton = view.FindViewById<AppCompatButton>(Resource.Id.bimori_recharge_button);
		}

		protected override void SetupControls()
		{
			base.SetupControls();

			// If Data is null or of another type, the views keep whatever they showed before.
			if (Data is MobileRechargeBeneficiary beneficiary)
			{
				_nameTextView?.SetText(beneficiary?.FullName);
				// If the formatter returns null, the phone line shows empty text.
				_phoneNumberTextView?.SetText(StringsHelpers.FormatUserPhoneNumberForDisplay(beneficiary?.PhoneNumber) ?? "");

				_providerLogoImageView?.SetImageResourceEx(_context, beneficiary?.ProviderLogo, ImageUrlTypes.Url);
				// The button label is set again on every bind from the localized string.
				_rechargeNowButton.SetText(LocalizationHelpers.GetString("RechargeNow"));
			}
		}

		protected override void ClearControls()
		{
			// Only the text views are reset. The logo and button keep their content until the next
			// SetupControls.
			_nameTextView.ClearText();
			_phoneNumberTextView.ClearText();

			base.ClearControls();
		}

		/// <summary>
		/// Clearing the context and command releases the adapter's references held by this row.
		/// </summary>
		protected override void Cleanup()
		{
			_rechargeNowAsyncCommand = null;
			_nameTextView = null;
			_phoneNumberTextView = null;
			_context = null;

			base.Cleanup();
		}
		#endregion

		#region Event Handlers
		protected override void OnItemViewClick()
		{
			// Data is cast directly, so a bound value of another type throws InvalidCastException.
			// The resulting task is not awaited, so the UI thread continues at once.
			_rechargeNowAsyncCommand?.ExecuteAsync((MobileRechargeBeneficiary)Data).FireAndForgetSafeAsync();
		}

		/// <summary>
		/// Setup the buttons events handlers
		/// </summary>
		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();
			_rechargeNowButton.BindClick(RechargeNowButtonClick);
		}

		/// <summary>
		/// Remove the buttons events handlers
		/// </summary>
		protected override void UnsubscribeFromViewEvents()
		{
			_rechargeNowButton.UnbindClick(RechargeNowButtonClick);
			base.UnsubscribeFromViewEvents();
		}

		void RechargeNowButtonClick(object sender, System.EventArgs e)
		{
			// Runs the same action as a row tap, so both entry points start a recharge for the
			// same beneficiary.
			if (_rechargeNowAsyncCommand is not null)
				_rechargeNowAsyncCommand?.ExecuteAsync((MobileRechargeBeneficiary)Data).FireAndForgetSafeAsync();
		}
		#endregion
	}
}
