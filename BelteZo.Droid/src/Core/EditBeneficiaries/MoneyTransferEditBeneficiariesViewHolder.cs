/*
 * Binds one money transfer beneficiary row from an EditBeneficiaryCellViewModel: the full name, an
 * icon chosen by transfer method, and a description that depends on that method. A click on the
 * delete icon runs the adapter's delete command with the bound cell view model. Controls are
 * looked up, filled from Data, cleared and released through the ViewHolderBase overrides, and
 * clicks are wired through BindClick and UnbindClick.
 */
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.EditBeneficiaries;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using System;

namespace BelteZo.Droid.Core.EditBeneficiaries
{
    public class MoneyTransferEditBeneficiariesViewHolder : ViewHolderBase
    {
        #region Private Variables

        private IAsyncCommand<EditBeneficiaryCellViewModel> _deleteCommand;

        private AppCompatImageView _beneficiaryImageView;
        private TextView _nameTextView;
        private TextView _descriptionTextView;
        private AppCompatImageView _deleteImageView;

        #endregion

        #region Constructor

        /// <summary>
        /// The command stays fixed for the holder's lifetime until Cleanup clears it.
        /// </summary>
        public MoneyTransferEditBeneficiariesViewHolder(View itemView, IAsyncCommand<EditBeneficiaryCellViewModel> deleteCommand) : base(itemView)
        {
            _deleteCommand = deleteCommand;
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

            // Only an EditBeneficiaryCellViewModel in Data fills the row; any other value leaves
            // it untouched.
            if (Data is EditBeneficiaryCellViewModel beneficiaryViewModel)
            {
                var beneficiary = beneficiaryViewModel.Beneficiary;

                _nameTextView.SetText(beneficiary.GetFullName());
                
                _beneficiaryImageView.SetImageResource(GetBeneficiaryTypeImageResourceId(beneficiary.TransferMethod));

                // Bank transfers show the bank name and account number on two lines; every other
                // method shows the country instead.
                if (beneficiary.TransferMethod.EqualsCI("BANKTRANSFER"))
                {
                    var descriptionText = $"{beneficiary.BankDetails.BankName}{SpannableHelpers.NewLineCharSequence()}{beneficiary.BankDetails.AccountNumber}";
                    _descriptionTextView.SetText(descriptionText);
                }
                else
                {
                    string countryName = beneficiaryViewModel.CountryName;
                    
                    // Blank or whitespace-only names fall back to CountryCode2; e.g. an empty
                    // CountryName shows the beneficiary's code instead.
                    if (string.IsNullOrWhiteSpace(countryName))
                    {
                        countryName = beneficiary.CountryCode2;
                    }

                    _descriptionTextView.SetText(countryName);
                }
            }
        }

        /// <summary>
        /// Maps a transfer method to its icon, compared through EqualsCI: BANKTRANSFER gives the
        /// bank icon and CASHPICKUP the cash pickup icon, while null, blank or any other method
        /// gives 0, which names no drawable.
        /// </summary>
        private int GetBeneficiaryTypeImageResourceId(string transferMethod)
        {
            if (!string.IsNullOrWhiteSpace(transferMethod))
            {
                if (transferMethod.EqualsCI("BANKTRANSFER"))
                {
                    return Resource.Drawable.png_bank_transfer;
                }
                if (transferMethod.EqualsCI("CASHPICKUP"))
                {
                    return Resource.Drawable.png_cash_pickup;
                }
            }

            return 0;
        }

        protected override void ClearControls()
        {
            // Only the two texts are cleared; the icon is replaced on the next bind of a matching
            // Data value.
            base.ClearControls();

            _nameTextView.ClearText();
            _descriptionTextView.ClearText();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            
            _deleteImageView.BindClick(DeleteClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            base.UnsubscribeFromViewEvents();
            
            _deleteImageView.UnbindClick(DeleteClick);
        }

        protected override void Cleanup()
        {
            _deleteCommand = null;

            _beneficiaryImageView = null;
            _nameTextView = null;
            _descriptionTextView = null;

            base.Cleanup();
        }

        private void DeleteClick(object sender, EventArgs e)
        {
            // A Data value of another type reaches the command as null; a null command skips the
            // whole chain, FireAndForgetSafeAsync included.
            _deleteCommand?.ExecuteAsync(Data as EditBeneficiaryCellViewModel).FireAndForgetSafeAsync();
        }
        #endregion
    }
}
