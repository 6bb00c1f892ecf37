/*
 * Shows one renewal bundle as a list row and lets the user deactivate it. FindControls looks up
 * the row's views, and SetupControls fills them from the bound Data. A bundle whose status matches
 * either inactive code shows a cancelled state. Any other bundle shows its price, its next renewal
 * date and the deactivate button. A click sends the row's bundle to the command that the adapter
 * shares with every row, and ClearControls and Cleanup reset and release the references.
 */
using System;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;

using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Api;
using BelteZo.Models.MobileRecharge;

namespace BelteZo.Droid.Core.MobileRecharge.AutomaticRechargeDeactivation
{
	public class AutomaticRechargeBundlesViewHolder : ViewHolderBase
	{
		TextView _nameTextView;
		TextView _phoneNumberTextView;
		AppCompatImageView _providerLogoImageView;
		AppCompatImageView _bottomDescriptionImage;
		TextView _bottomDescriptionTextView;
		Button _deactivateButton;
		Button _cancelledButton;

		Context _context;

		TextView _bundleDescriptionTextView;
		/// <summary>
		/// One instance is shared by every row the adapter creates; each row executes it with its
		/// own bundle.
		/// </summary>
		IAsyncCommand<MobileRechargeRenewalsBundle> _deactivateAsyncCommand;

		public AutomaticRechargeBundlesViewHolder(Context context, View itemView, IAsyncCommand<MobileRechargeRenewalsBundle> deactivateAsyncCommand) : base(itemView) 
		{
			_context = context;
			_deactivateAsyncCommand = deactivateAsyncCommand;
		}

		protected override void FindControls(View view)
		{
			base.FindControls(view);

			_nameTextView = view.FindViewById<TextView>(Resource.Id.name);
			_bundleDescriptionTextView = view.FindViewById<TextView>(Resource.Id.tv_bundle_description);
			_phoneNumberTextView = view.FindViewById<TextView>(Resource.Id.phone_number);
			_providerLogoImageView = view.FindViewById<AppCompatImageView>(Resource.Id.provider_logo);
			_deactivateButton = view.FindViewById<AppCompatButton>(Resource.Id.deactivate_button);
			_cancelledButton = view.FindViewById<Button>(Resource.Id.cancelled_button);
			_bottomDescriptionImage = view.FindViewById<AppCompatImageView>(Resource.Id.bottom_description_image);
			_bottomDescriptionTextView = view.FindViewById<TextView>(Resource.Id.bottom_description_text_view);
		}

		protected override void SetupControls()
		{
			base.SetupControls();

			// A null Data, or Data of any other type, leaves the controls as they were.
			if (Data is MobileRechargeRenewalsBundle data)
			{
				if (data is null) return;
				_nameTextView.SetText(data?.BeneficiaryFullname);
				_phoneNumberTextView.SetText(data?.BeneficiaryPhoneNumber.FormatUserPhoneNumberForDisplay() ?? "");
				_providerLogoImageView?.SetImageResourceEx(_context, data?.ProviderLogoUrl, ImageUrlTypes.Url);
				_bundleDescriptionTextView?.SetText(data?.ProductDescription);

				// A null or blank status, or one matching neither inactive code's name, takes the
				// active branch below and shows the deactivate button.
				if(!string.IsNullOrWhiteSpace(data.RenewalBundleStatus) && (data.RenewalBundleStatus.EqualsCI(MobileRechargeAutoRenewalInactiveCode.CNLD.ToString()) || data.RenewalBundleStatus.EqualsCI(MobileRechargeAutoRenewalInactiveCode.PDCL.ToString())))
				{
					_deactivateButton?.SetVisible(false);
					_cancelledButton?.SetVisible(true);
					_bottomDescriptionImage?.SetVisible(false);
					_cancelledButton?.SetText(LocalizationHelpers.GetString("MobileRecharge_Bundle_Deactivate_Cancelled"));
					_bottomDescriptionTextView?.SetText(LocalizationHelpers.GetString("MobileRecharge_Bundle_Deactivate_Cancelled_Description"));
				}
				else
				{
					_cancelledButton?.SetVisible(false);
					_deactivateButton?.SetVisible(true);
					_bottomDescriptionImage?.SetVisible(true);
					// The amount is the price followed by the fixed currency text. For example, a
					// TotalPrice of 25 gives "25 AED", and a null price leaves " AED".
					string amount = $"{data?.TotalPrice} {"AED"}";
					// A missing renewal date, or one the current culture cannot parse, shows as
					// an empty date.
					// For example, a renewal on 5 March 2025 shows as "05 March 2025", with the
					// month name taken from the current culture.
					string formattedDate = DateTime.TryParse(data?.NextRenewalDate, out var dt) ? dt.ToString("dd MMMM yyyy") : string.Empty;
					// The localized template receives the amount as argument 0 and the formatted
					// date as argument 1.
					_bottomDescriptionTextView?.SetText(string.Format(LocalizationHelpers.GetString("MobileRecharge_Bundle_Deactivate_Upcoming_Payment_Description"), amount, formattedDate));
					_deactivateButton.SetText(LocalizationHelpers.GetString("MobileRecharge_AutomaticRecharges_Bundle_Deactivate"));
				}				
			}
		}

		protected override void ClearControls()
		{
			// Only the name and phone texts are cleared here; each later SetupControls call for a
			// bundle rewrites the other texts and the visibilities.
			_nameTextView.ClearText();
			_phoneNumberTextView.ClearText();

			base.ClearControls();
		}

		protected override void Cleanup()
		{
			_nameTextView = null;
			_phoneNumberTextView = null;
			_context = null;
			
			base.Cleanup();
		}

		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();
			// The same method reference is passed to UnbindClick below, so the handler can be
			// detached again when the view unsubscribes.
			_deactivateButton.BindClick(OnDeactivateButtonClick);		
		}

		protected override void UnsubscribeFromViewEvents()
		{
			_deactivateButton.UnbindClick(OnDeactivateButtonClick);			
			base.UnsubscribeFromViewEvents();
		}

		private void OnDeactivateButtonClick(object sender, EventArgs e)
		{
			// Data is cast to a bundle without a type check. The command's task is not awaited, so
			// the click handler returns at once, and no error handler is passed here, unlike in
			// the activities.
			_deactivateAsyncCommand?.ExecuteAsync((MobileRechargeRenewalsBundle)Data).FireAndForgetSafeAsync();
		}
	}
}
