/*
 * Shows one exchange-rate offer as a list row with a send button. SetupControls clears the texts
 * and labels the button. Setup then fills the title, image, credited amount, FX rate and fee from
 * the MoneyTransferRate held in Data. The send button runs the supplied command with that rate
 * without awaiting. The loyalty flag fixed at construction makes the fee show as zero. Cleanup
 * drops the view and command references.
 */
using System;

using Android.Content;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.Widget;

using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.MoneyTransfer;
using StringsHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;

namespace BelteZo.Droid.Core.MoneyTransfer
{
	public class MoneyTransferRateViewHolder : ViewHolderBase
	{
        private TextView? _titleTextView;
        private TextViewEx? _amountTextView;
        private TextView? _rateValueTextView;
        private TextView? _feeValueTextView;
        private AppCompatButton? _sendNowButton;
        private AppCompatImageView? _imageView;
        /// <summary>
        /// Fixed for this holder's lifetime. The adapter passes its current flag when creating the
        /// holder, and rebinding does not change it.
        /// </summary>
        private readonly bool _isLoyalty;
        private IAsyncCommand<MoneyTransferRate>? _sendNowCommand;
        private readonly Context? _context;

        public MoneyTransferRateViewHolder(
            Context context,
            View itemView,
            IAsyncCommand<MoneyTransferRate>? sendNowCommand,
            bool isLoyalty) : base(itemView)
        {
            _context = context;
            _sendNowCommand = sendNowCommand;
            _isLoyalty = isLoyalty;
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _imageView = view.FindViewById<AppCompatImageView>(Resource.Id.imageView);
            _titleTextView = view.FindViewById<TextView>(Resource.Id.titleTextView);
            _amountTextView = view.FindViewById<TextViewEx>(Resource.Id.amountTextView);
            _rateValueTextView = view.FindViewById<TextView>(Resource.Id.rateValueTextView);
            _feeValueTextView = view.FindViewById<TextView>(Resource.Id.feeValueTextView);
            _sendNowButton = view.FindViewById<AppCompatButton>(Resource.Id.sendNowButton);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            // The handler is attached only when the layout has a send button.
            // UnsubscribeFromViewEvents removes the same method group.
            if (_sendNowButton != null)
            {
                _sendNowButton.Click += OnSendNowClick;
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            base.UnsubscribeFromViewEvents();
            if (_sendNowButton != null)
            {
                _sendNowButton.Click -= OnSendNowClick;
            }
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Texts are cleared before Setup, so the row shows nothing from an earlier bind when
            // Data is not a rate or its transfer type matches no title.
            UIHelpers.ClearText(_titleTextView);
            UIHelpers.ClearText(_amountTextView);
            UIHelpers.ClearText(_rateValueTextView);
            UIHelpers.ClearText(_feeValueTextView);
            UIHelpers.SetText(_sendNowButton, LocalizationHelpers.GetString("CTA_SendNow"));

            Setup(Data);
        }

        /// <summary>
        /// Only bank transfer and cash pickup set an image. Any other type leaves the image view
        /// unchanged.
        /// </summary>
        private void SetupImageViewByMoneyTransferType(string type)
        {
            if (StringsHelpers.EqualsCI(type, "BANKTRANSFER"))
            {
                if (_imageView is { } imageView)
                {
                    imageView.SetImageResourceEx(_context!, Resource.Drawable.rounded_bank_logo);
                }
            }
            else if (StringsHelpers.EqualsCI(type, "CASHPICKUP"))
            {
                if (_imageView is { } imageView)
                {
                    imageView.SetImageResourceEx(_context!, Resource.Drawable.reayt_instant_cash_pick_up);
                }
            }
        }

        protected override void Cleanup()
        {
            _sendNowCommand = null;
            _imageView = null;
            _titleTextView = null;
            _amountTextView = null;
            _rateValueTextView = null;
            _feeValueTextView = null;
            _sendNowButton = null;

            base.Cleanup();
        }

        /// <summary>
        /// The cast expects Data to hold a MoneyTransferRate. Nothing happens when no command was
        /// supplied.
        /// </summary>
        private void OnSendNowClick(object sender, EventArgs e)
        {
            if (_sendNowCommand is { } command)
            {
                TaskUtilities.FireAndForgetSafeAsync(command.ExecuteAsync((MoneyTransferRate)Data!));
            }
        }

        private void Setup(object? data)
        {
            UIHelpers.ClearText(_feeValueTextView);
            UIHelpers.ClearText(_rateValueTextView);

            if (data is MoneyTransferRate rate)
            {
                if (_titleTextView != null)
                {
                    // Cash pickup and bank transfer get localized titles, and any other transfer
                    // type gets an empty title.
                    if (StringsHelpers.EqualsCI(rate.TransferType, "CASHPICKUP"))
                    {
                        UIHelpers.SetText(_titleTextView, LocalizationHelpers.GetString("InstantCashPickup"));
                    }
                    else if (StringsHelpers.EqualsCI(rate.TransferType, "BANKTRANSFER"))
                    {
                        UIHelpers.SetText(_titleTextView, LocalizationHelpers.GetString("InstantBankTransfer"));
                    }
                    else
                    {
                        UIHelpers.ClearText(_titleTextView);
                    }
                }

                SetupImageViewByMoneyTransferType(rate.TransferType);

                if (_amountTextView != null)
                {
                    // GetIntAndDecimals splits the credited amount into integer and decimal texts.
                    // They share one span style at sizes 20 and 16, so the decimals render
                    // smaller. A missing amount shows as zero.
                    var intAndDecimals = CurrencyHelpers.GetIntAndDecimals(rate?.TotalCreditAmount ?? decimal.Zero);

                    var integerPart = SpannableHelpers.GetFormattedText(
                            _context!,
                            Resource.String.TextSpanAmountDecimals,
                            intAndDecimals.IntValue,
                            Resource.Color.TextColorDark,
                            20
                        );

                    var decimalsPart = SpannableHelpers.GetFormattedText(
                            _context!,
                            Resource.String.TextSpanAmountDecimals,
                            intAndDecimals.DecimalsValue,
                            Resource.Color.TextColorDark,
                            16
                        );

                    UIHelpers.SetTextFormatted(_amountTextView, SpannableHelpers.Concat(integerPart, decimalsPart));
                }

                // The FX rate is formatted with 4 passed as the decimals count. A missing rate
                // shows as zero.
                var exchangeRateValue = CurrencyHelpers.GetFormattedAmountWithDecimals(rate?.FxRate ?? decimal.Zero, 4);
                UIHelpers.SetText(_rateValueTextView, exchangeRateValue);

                // The conditional operator binds more loosely than ??, so loyalty rows always get
                // zero and other rows get TotalFeeAmount, or zero when missing. For example, a fee
                // of 15 with _isLoyalty true is shown as a zero fee. The fee is always formatted
                // with the AED currency code.
                var feeValue = _isLoyalty ? decimal.Zero : rate?.TotalFeeAmount ?? decimal.Zero;
                var feeValueString = CurrencyHelpers.GetFormattedAmountWithDecimalsAndCurrency(feeValue, currencyCode: "AED");
                UIHelpers.SetText(_feeValueTextView, feeValueString);
            }
        }
    }
}
