/*
 * Shows one saved beneficiary as a list row and turns taps into command calls. FindControls looks
 * up the row's views. SetupControls then fills them from the MoneyTransferBeneficiary held in
 * Data: the transfer method decides the description text and the three images, and the status
 * decides whether a right arrow or a checking label shows. A tap on the row runs the select
 * command and a tap on the delete button runs the delete command, each with the bound beneficiary
 * and without awaiting. Cleanup drops the view, context and command references.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.Widget;

using BelteZo.Base.Commands;
using BelteZo.Core;
using BelteZo.Core.Helpers;
using BelteZo.Base.Services.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Models.Consts;
using BelteZo.Base.Utilities;
using BelteZo.Base.Services;

using static System.Environment;
using StringsHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    public class MoneyTransferBeneficiaryViewHolder : ViewHolderBase
    {
        /// <summary>
        /// View references filled in FindControls. Each is null when the inflated layout has no
        /// view with that id, which is why most uses go through the UIHelpers methods or the ?.
        /// operator.
        /// </summary>
        private InitialsWithCountryImageView? _beneficiaryImageView;
        private TextView? _nameTextView;
        private TextView? _descriptionTextView;
        private ImageView? _rightArrow;
        private TextView? _checkingBeneficiaryTextView;
        private AppCompatImageView? _transferMethodImageView;
        private AppCompatImageView? _countryFlagImageView;
        private ButtonWithSpinner? _deleteButton;

        private Context? _context;

        /// <summary>
        /// Supplied by the adapter at creation. Either may be null, and then the matching tap does
        /// nothing.
        /// </summary>
        private IAsyncCommand<MoneyTransferBeneficiary>? _itemSelectedAsyncCommand;
        private IAsyncCommand<MoneyTransferBeneficiary>? _itemDeletedAsyncCommand;

        public MoneyTransferBeneficiaryViewHolder(Context context, View itemView, 
            IAsyncCommand<MoneyTransferBeneficiary>? itemSelectedCommand,
            IAsyncCommand<MoneyTransferBeneficiary>? itemDeletedCommand) : base(itemView)
        {
            _itemSelectedAsyncCommand = itemSelectedCommand;
            _itemDeletedAsyncCommand = itemDeletedCommand;
            _context = context;
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _beneficiaryImageView = view.FindViewById<InitialsWithCountryImageView>(Resource.Id.beneficiaryImageView);
            _nameTextView = view.FindViewById<TextView>(Resource.Id.nameTextView);
            _descriptionTextView = view.FindViewById<TextView>(Resource.Id.descriptionTextView);
            _rightArrow = view.FindViewById<ImageView>(Resource.Id.rightArrow);
            _checkingBeneficiaryTextView = view.FindViewById<TextView>(Resource.Id.checkingBeneficiaryTextView);
            _transferMethodImageView = view.FindViewById<AppCompatImageView>(Resource.Id.transferMethodImageView);
            _countryFlagImageView = view.FindViewById<AppCompatImageView>(Resource.Id.countryFlagImageView);
            _deleteButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.deleteButton);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // The delete button's label and bin icon are set on every setup, whatever item is
            // bound.
            UIHelpers.SetText(_deleteButton, LocalizationHelpers.GetString("CTA_Delete"));
            _deleteButton.SetLeftDrawable(Resource.Drawable.reayt_bin);

            // When Data is not a MoneyTransferBeneficiary, only the delete button is set up and
            // the other views are left as they are.
            if (Data is MoneyTransferBeneficiary beneficiary)
            {
                UIHelpers.SetText(_nameTextView, beneficiary.GetFullName());

                var bankDetails = beneficiary.BankDetails;
                var transferMethod = beneficiary.TransferMethod;

                // Reset to visible on each setup, since a recycled row may have had them hidden by
                // the fallback branch for an earlier beneficiary.
                UIHelpers.SetVisible(_transferMethodImageView, true, false);
                UIHelpers.SetVisible(_countryFlagImageView, true, false);
                UIHelpers.SetVisible(_beneficiaryImageView, true, false);

                // Bank rows show the bank name over the account number, the bank logo as the
                // method image, and the beneficiary's country flag.
                if (StringsHelpers.EqualsCI(transferMethod, "BANKTRANSFER"))
                {
                    // A missing bank name becomes an empty first line. AccountNumber is read
                    // through bankDetails!, so this branch expects BankDetails to be present.
                    var headerText = bankDetails?.BankName ?? "";

                    var headerTextFormatted = SpannableHelpers.GetFormattedText(Application.CurrentActivity!, Resource.String.TextFontRegularSpan,
                       headerText, Resource.Color.TextColorMedium, 12);
                    var bankDetailsAccountNumberFormatted = SpannableHelpers.GetFormattedText(Application.CurrentActivity!, Resource.String.TextFontRegularSpan,
                        bankDetails!.AccountNumber, Resource.Color.TextColorMedium, 12);

                    // Both parts use the regular font span, the medium text colour and size 12.
                    // They are joined by the platform newline so the header sits above the number.
                    var accountNumberText = SpannableHelpers.Concat(
                        headerTextFormatted,
                        new Java.Lang.String(NewLine),
                        bankDetailsAccountNumberFormatted
                        );

                    UIHelpers.SetTextFormatted(_descriptionTextView, accountNumberText);
                    _transferMethodImageView.SetImageResourceEx(Application.CurrentActivity!, Resource.Drawable.rounded_bank_logo);
                    _countryFlagImageView?.SetImageResourceEx(Application.CurrentActivity!, ResourceHelpers.GetCountryFlagResourceId(Application.CurrentActivity!, beneficiary.CountryCode2));
                    SetImageView(beneficiary.GetInitials(), beneficiary.CountryCode2);
                }
                else if (StringsHelpers.EqualsCI(transferMethod, "CASHPICKUP"))
                {
                    // Cash pickup rows show only the provider name. With a provider logo URL, the
                    // logo is loaded into the method image and a generic cash pickup icon takes
                    // the flag slot. Otherwise a local cash pickup icon and the country flag are
                    // used.
                    var headerText = beneficiary.CashPickUpProvider ?? "";
                    UIHelpers.SetText(_descriptionTextView, headerText);
                    if (!string.IsNullOrWhiteSpace(beneficiary?.ProviderLogo))
                    {
                        _transferMethodImageView?.SetImageResourceEx(Application.CurrentActivity!, beneficiary!.ProviderLogo, ImageUrlTypes.Url, 0, 0, false);
                        _countryFlagImageView?.SetImageResourceEx(Application.CurrentActivity!, Resource.Drawable.rounded_cash_pickup_logo);
                    }
                    else
                    {
                        _transferMethodImageView?.SetImageResourceEx(Application.CurrentActivity!, Resource.Drawable.reayt_instant_cash_pick_up);
                        _countryFlagImageView?.SetImageResourceEx(Application.CurrentActivity!, ResourceHelpers.GetCountryFlagResourceId(Application.CurrentActivity!, beneficiary!.CountryCode2));
                    }
                    SetImageView(beneficiary!.GetInitials(), beneficiary!.CountryCode2);
                }
                else if (StringsHelpers.EqualsCI(transferMethod, "WALLET"))
                {
                    // Wallet rows follow the bank layout, with the provider name above the phone
                    // number.
                    var headerText = beneficiary.ProviderName ?? "";

                    var headerTextFormatted = SpannableHelpers.GetFormattedText(Application.CurrentActivity!, Resource.String.TextFontRegularSpan,
                       headerText, Resource.Color.TextColorMedium, 12);
                    var beneficiaryPhoneNumbeFormatted = SpannableHelpers.GetFormattedText(Application.CurrentActivity!, Resource.String.TextFontRegularSpan,
                        beneficiary.PhoneNumber, Resource.Color.TextColorMedium, 12);

                    var phoneNumberText = SpannableHelpers.Concat(
                        headerTextFormatted,
                        new Java.Lang.String(NewLine),
                        beneficiaryPhoneNumbeFormatted
                        );

                    UIHelpers.SetTextFormatted(_descriptionTextView, phoneNumberText);

                    if (!string.IsNullOrWhiteSpace(beneficiary?.ProviderLogo))
                    {
                        // A remote provider logo is loaded from its URL. The method image then
                        // gets new RelativeLayout parameters: a square whose side is the
                        // TextSize110Percent dimension converted to whole pixels. New parameters
                        // carry no layout rules or margins, so those set for this view in the row
                        // layout no longer apply.
                        if (_transferMethodImageView is { } transferMethodImageView)
                        {
                            transferMethodImageView?.SetImageResourceEx(Application.CurrentActivity!, beneficiary!.ProviderLogo, ImageUrlTypes.Url, 0, 0, false);
                            var sizePX = Convert.ToInt32(_context!.Resources!.GetDimension(Resource.Dimension.TextSize110Percent));
                            transferMethodImageView!.LayoutParameters = new Android.Widget.RelativeLayout.LayoutParams(sizePX, sizePX);
                        }
                    }
                    else
                    {
                        _transferMethodImageView?.SetImageResourceEx(Application.CurrentActivity!, Resource.Drawable.reayt_rounded_send_money);
                    }

                    // Wallet rows show the country flag whether or not a provider logo exists.
                    _countryFlagImageView?.SetImageResourceEx(Application.CurrentActivity!, ResourceHelpers.GetCountryFlagResourceId(Application.CurrentActivity!, beneficiary!.CountryCode2));
                    SetImageView(beneficiary!.GetInitials(), beneficiary!.CountryCode2);
                }
                else
                {
                    // Any other method shows the account number as a UAE phone number and hides
                    // all three images; they are made visible again above before each bind.
                    var accountNumberText = PhoneNumberHelpers.FormatUaePhoneNumberForDisplay(bankDetails?.AccountNumber);
                    UIHelpers.SetText(_descriptionTextView, accountNumberText);
                    UIHelpers.SetVisible(_transferMethodImageView, false, false);
                    UIHelpers.SetVisible(_countryFlagImageView, false, false);
                    UIHelpers.SetVisible(_beneficiaryImageView, false, false);
                }

                // DIRECTTRANSFER matches none of the branches above, so its row shows the account
                // number with all images hidden. It then always shows the arrow and never the
                // checking label, whatever its status. Every other method shows the arrow only
                // when Status is Approved or SubStatus is WaitingForRMTProfileCreation, and shows
                // the checking label otherwise. For example, a bank transfer with Status Pending
                // and another sub-status hides the arrow and shows the label.
                if (StringsHelpers.EqualsCI(transferMethod, "DIRECTTRANSFER"))
                {
                    UIHelpers.SetVisible(_rightArrow, true, false);
                    UIHelpers.SetVisible(_checkingBeneficiaryTextView, false, false);
                }
                else
                {
                    bool isChecked = StringsHelpers.EqualsCI(beneficiary.Status, "Approved") ||
                        StringsHelpers.EqualsCI(beneficiary.SubStatus, "WaitingForRMTProfileCreation");

                    UIHelpers.SetVisible(_checkingBeneficiaryTextView, !isChecked, false);
                    UIHelpers.SetVisible(_rightArrow, isChecked, false);
                }

                // The label text is set even while the label is hidden, so it is already in place
                // if a later bind shows it.
                UIHelpers.SetText(_checkingBeneficiaryTextView, text: LocalizationHelpers.GetString("Checking_Beneficiary"));
            }
        }

        /// <summary>
        /// Only the name and description text are cleared here. Image visibility is reset by
        /// SetupControls instead.
        /// </summary>
        protected override void ClearControls()
        {
            base.ClearControls();
            UIHelpers.ClearText(_nameTextView);
            UIHelpers.ClearText(_descriptionTextView);
        }

        /// <summary>
        /// Subscribing and unsubscribing pass the same method group, so the handler added here is
        /// exactly the one removed later.
        /// </summary>
        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            UIHelpers.BindClick(_deleteButton, DeleteContainerOnClick);
        }
        protected override void UnsubscribeFromViewEvents()
        {
            UIHelpers.UnbindClick(_deleteButton, DeleteContainerOnClick);
            base.UnsubscribeFromViewEvents();
        }

        /// <summary>
        /// The cast expects Data to hold a MoneyTransferBeneficiary. The command's task is handed
        /// to TaskUtilities.FireAndForgetSafeAsync without awaiting, so the click handler returns
        /// at once.
        /// </summary>
        private void DeleteContainerOnClick(object sender, EventArgs e)
        {
            if (_itemDeletedAsyncCommand is { } command)
            {
                TaskUtilities.FireAndForgetSafeAsync(command.ExecuteAsync((MoneyTransferBeneficiary)Data!));
            }
        }

        /// <summary>
        /// References are cleared before the base cleanup runs, so this holder no longer reaches
        /// its context, views or commands.
        /// </summary>
        protected override void Cleanup()
        {
            _itemSelectedAsyncCommand = null;
            _itemDeletedAsyncCommand = null;
            _beneficiaryImageView = null;
            _nameTextView = null;
            _descriptionTextView = null;
            _context = null;
            _rightArrow = null;
            _checkingBeneficiaryTextView = null;
            _transferMethodImageView = null;
            _countryFlagImageView = null;
            _deleteButton = null;

            base.Cleanup();
        }

        /// <summary>
        /// Runs the select command with the bound beneficiary without awaiting. Nothing happens
        /// when no command was supplied.
        /// </summary>
        protected override void OnItemViewClick()
        {
            if (_itemSelectedAsyncCommand is { } command)
            {
                TaskUtilities.FireAndForgetSafeAsync(command.ExecuteAsync((MoneyTransferBeneficiary)Data!));
            }
        }

        /// <summary>
        /// Puts the initials on the composite image view and sets its flag from the countryCode2
        /// lookup, using the holder's own context. Returns early when the layout has no such view.
        /// </summary>
        private void SetImageView(string initials, string countryCode2)
        {
            if (_beneficiaryImageView == null)
            {
                return;
            }

            _beneficiaryImageView.Text = initials;
            var imageResId = ResourceHelpers.GetCountryFlagResourceId(_context!, countryCode2);

            _beneficiaryImageView?.SetImageResource(imageResId);
        }
    }
}
