/*
 * Binds one mobile recharge beneficiary row: the name, the formatted phone number and recharge
 * type on two lines, and the provider logo loaded from its URL. A click on the delete icon runs
 * the delete command handed in by the adapter and passes it the bound beneficiary. Controls are
 * looked up, filled from Data, cleared and released through the ViewHolderBase overrides.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.EditBeneficiaries;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Models.Api;
using System;

namespace BelteZo.Droid.Core.EditBeneficiaries
{
    public class MobileRechargeEditBeneficiariesViewHolder : ViewHolderBase
    {
        #region Private Variables

        private IAsyncCommand<MobileRechargeBeneficiary> _deleteCommand;

        private AppCompatImageView _beneficiaryImageView;
        private TextView _nameTextView;
        private TextView _descriptionTextView;
        private AppCompatImageView _deleteImageView;

		/// <summary>
		/// Kept for loading the logo image and released in Cleanup.
		/// </summary>
		private Context _context;

		#endregion

		#region Constructor

		public MobileRechargeEditBeneficiariesViewHolder(Context context, View itemView, IAsyncCommand<MobileRechargeBeneficiary> deleteCommand) : base(itemView)
        {
            _deleteCommand = deleteCommand;
			_context = context;
		}
        #endregion

        #region Methods

        protected override void FindControls(View view)
        {
            base.FindControls(view);
            _beneficiaryImageView = view.FindViewById<AppCompatImageView>(Resource.Id.beneficiaryImageView);
            _nameTextView = view.FindViewById<TextView>(Resource.Id.nameTextView);
            _descriptionTextView = view.FindViewById<TextView>(Resource.Id.descriptionTextView);
            _deleteImageView = view.FindViewById<AppCompatImageView>(Resource.Id.deleteImageView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Only a MobileRechargeBeneficiary in Data fills the row; any other value leaves the
            // controls as they are.
            if (Data is MobileRechargeBeneficiary beneficiary)
            {
                _nameTextView?.SetText(beneficiary?.FullName ?? "");
                // The description is the formatted phone number, a line break from
                // SpannableHelpers, then the recharge type, so it shows as two lines.
                _descriptionTextView.SetText(beneficiary.PhoneNumber.FormatUserPhoneNumberForDisplay() + $"{SpannableHelpers.NewLineCharSequence()}" + beneficiary.RechargeType);
                _beneficiaryImageView?.SetImageResourceEx(_context, beneficiary.ProviderLogo, ImageUrlTypes.Url);
            }
        }

        protected override void ClearControls()
        {
            // Only the two texts are cleared; the logo image is left as is.
            _nameTextView?.ClearText();
            _descriptionTextView?.ClearText();

            base.ClearControls();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            if (_deleteImageView != null)
            {
                _deleteImageView.Click += DeleteClick;
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            base.UnsubscribeFromViewEvents();

            if (_deleteImageView != null)
            {
                _deleteImageView.Click -= DeleteClick;
            }
        }

        protected override void Cleanup()
        {
            // Drops the command, the views and the context so the holder no longer references them
            // after cleanup.
            _deleteCommand = null;

            _beneficiaryImageView = null;
            _nameTextView = null;
            _descriptionTextView = null;
            _context = null;

            base.Cleanup();
        }

        private void DeleteClick(object sender, EventArgs e)
        {
            // If Data is not a MobileRechargeBeneficiary, the command receives null; if there is
            // no command, the whole chain, FireAndForgetSafeAsync included, is skipped.
            _deleteCommand?.ExecuteAsync(Data as MobileRechargeBeneficiary).FireAndForgetSafeAsync();
        }
        #endregion
    }
}
