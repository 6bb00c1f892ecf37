/*
 * Shows a money-transfer fee card for sending to the Philippines. Fixed labels, peso currency
 * markers, the Philippine flag and the rate values are written once during SetupControls. Later
 * changes to IsFirstTransfer and DraraRixRates update only the first-transfer badge and the
 * exchange rate text. The send button starts the view model's SendMoneyAsyncCommand without
 * awaiting it, handing the view model's ErrorHandler to TaskUtilities. Every control access is
 * guarded by a null check, so a view id absent from the layout leaves that part of the card unset.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.Commands;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.Dashboard.Cards.MoneyTransfer
{
    public class MoneyTransferChargePhillipinesFragment : FragmentBase<MoneyTransferChargePhillipinesViewModel>
    {
        /// <summary>
        /// Badge that is visible only while the view model reports a first transfer.
        /// </summary>
        AppCompatImageView _firstTransferFreeImageView;
        AppCompatImageView _sendMoneyCountryImageView;

        TextView _exchangeRateTextView;
        TextView _sendFromTextView;
        TextView _fromTextView;
        TextView _sendTextView;

        TextView _receiveTextView;
        TextView _receiveCurrencyTextView;
        TextView _sendCurrencyTextView;

        TextView _draraRixTextView;
        TextView _draraRixRatesTextView;

        ButtonWithSpinner _sendButton;
        /// <summary>
        /// Exchange-house comparison row: a localized title plus send and receive rate values taken
        /// from the view model.
        /// </summary>
        TextView _exchangeHouseTextView;
        TextView _exchangeHouseSendTextView;
        TextView _exchangeHouseReceiveTextView;

        protected override int LayoutId => Resource.Layout.FragmentMoneyTransferChargePhillippines;

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _firstTransferFreeImageView = view.FindViewById<AppCompatImageView>(Resource.Id.first_transfer_free_image_view);

            _exchangeRateTextView = view.FindViewById<TextView>(Resource.Id.exchange_rate_text);

            _sendFromTextView = view.FindViewById<TextView>(Resource.Id.send_from_text_view);
            _sendTextView = view.FindViewById<TextView>(Resource.Id.send_text_view_drararix);

            _receiveTextView = view.FindViewById<TextView>(Resource.Id.receive_text_view);
            _sendMoneyCountryImageView = view.FindViewById<AppCompatImageView>(Resource.Id.send_money_country_image_view);

            _fromTextView = view.FindViewById<TextView>(Resource.Id.from_text_view);
            _receiveCurrencyTextView = view.FindViewById<TextView>(Resource.Id.receive_currency_text_view);
            _sendCurrencyTextView = view.FindViewById<TextView>(Resource.Id.send_currency_text_view);

            _draraRixTextView = view.FindViewById<TextView>(Resource.Id.drararix_text);
            _draraRixRatesTextView = view.FindViewById<TextView>(Resource.Id.drararix_rates_text);

            _sendButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.send_button);

            _exchangeHouseTextView = view.FindViewById<TextView>(Resource.Id.exchange_house_text);
            _exchangeHouseReceiveTextView = view.FindViewById<TextView>(Resource.Id.exchange_house_receive_rates_text);
            _exchangeHouseSendTextView = view.FindViewById<TextView>(Resource.Id.exchange_house_send_rates_text);

        }

        /// <summary>
        /// The exchange rate text takes DraraRixRates here and again on each change of that
        /// property; everything in SetupTransferLabels is written only at this point.
        /// </summary>
        protected override void SetupControls(View view)
        {
            base.SetupControls(view);
            SetupTransferLabels();
            UpdateFirstTransfer();
            if (_exchangeRateTextView != null)
                UIHelpers.SetText(_exchangeRateTextView, ViewModel?.DraraRixRates);
            if (_sendButton != null)
                UIHelpers.SetText(_sendButton, LocalizationHelpers.GetString("MoneyTransfer_DashboardCard_SendMoneyNow"));

            // The flag resource is looked up by the country code "ph" against the current
            // Activity.
            var phImage = ResourceHelpers.GetCountryFlagResourceId(Activity, "ph");

            if (_sendMoneyCountryImageView != null)
                ImageHelpers.SetImageResourceEx(_sendMoneyCountryImageView, Activity, phImage);
        }

        /// <summary>
        /// Only IsFirstTransfer and DraraRixRates are reacted to after setup; other properties are
        /// read once in SetupTransferLabels.
        /// </summary>
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(ViewModel.IsFirstTransfer):
                    UpdateFirstTransfer();
                    break;
                case nameof(ViewModel.DraraRixRates):
                    if (_exchangeRateTextView != null)
                        UIHelpers.SetText(_exchangeRateTextView, ViewModel?.DraraRixRates);
                    break;
            }
        }
        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            if (_sendButton != null)
                UIHelpers.BindClick(_sendButton, SendNowClick);
        }

        /// <summary>
        /// Unbinding happens before the base teardown, the reverse of the subscribe order. It
        /// passes the same SendNowClick method, so the handler that was bound is the one removed.
        /// </summary>
        protected override void UnsubscribeFromViewEvents()
        {
            if (_sendButton != null)
                UIHelpers.UnbindClick(_sendButton, SendNowClick);
            base.UnsubscribeFromViewEvents();
        }

        /// <summary>
        /// Each localized lookup is coalesced to an empty string, so a null result gives blank text
        /// instead of null. The bank-exchange title is the only label set without that fallback.
        /// </summary>
        void SetupTransferLabels()
        {           
            if (_sendFromTextView != null)
                UIHelpers.SetText(_sendFromTextView, LocalizationHelpers.GetString("MT_Dashboard_TransferFee_SendTitle") ?? "");

            if (_fromTextView != null)
                UIHelpers.SetText(_fromTextView, LocalizationHelpers.GetString("MT_Dashboard_TransferFee_FromTitle") ?? "");

            // This label reuses the SendTitle key, the same one used for _sendFromTextView.
            if (_sendTextView != null)
                UIHelpers.SetText(_sendTextView, LocalizationHelpers.GetString("MT_Dashboard_TransferFee_SendTitle") ?? "");

            // Both currency markers are fixed to the peso sign and are not taken from the view
            // model.
            if (_sendCurrencyTextView != null)
                UIHelpers.SetText(_sendCurrencyTextView, "(₱)");

            if (_receiveTextView != null)
                UIHelpers.SetText(_receiveTextView, LocalizationHelpers.GetString("MT_Dashboard_TransferFee_ReceiveTitle") ?? "");
            if (_receiveCurrencyTextView != null)
                UIHelpers.SetText(_receiveCurrencyTextView, "(₱)");

            // Both DraraRix text views and the exchange-house send view show the same SendRateMoney
            // value.
            if (_draraRixTextView != null)
                UIHelpers.SetText(_draraRixTextView, ViewModel?.SendRateMoney);
            if (_draraRixRatesTextView != null)
                UIHelpers.SetText(_draraRixRatesTextView, ViewModel?.SendRateMoney);

            if (_exchangeHouseTextView != null)
                UIHelpers.SetText(_exchangeHouseTextView, LocalizationHelpers.GetString("MT_Dashboard_TransferFee_BankExchangeTitle"));
            // The exchange-house row pairs SendRateMoney with ReceiveRateMoney; no other view in
            // the card shows ReceiveRateMoney.
            if (_exchangeHouseSendTextView != null)
                UIHelpers.SetText(_exchangeHouseSendTextView, ViewModel?.SendRateMoney);
            if (_exchangeHouseReceiveTextView != null)
                UIHelpers.SetText(_exchangeHouseReceiveTextView, ViewModel?.ReceiveRateMoney);
        }

        /// <summary>
        /// A null view model counts as not a first transfer, which hides the badge.
        /// </summary>
        void UpdateFirstTransfer()
        {
            var isFirstTransfer = ViewModel?.IsFirstTransfer ?? false;

            if (_firstTransferFreeImageView != null)
                UIHelpers.SetVisible(_firstTransferFreeImageView, isFirstTransfer);
        }

        /// <summary>
        /// Does nothing unless SendMoneyAsyncCommand is an IAsyncCommand. The returned task is
        /// handed to FireAndForgetSafeAsync with the ErrorHandler and is not awaited.
        /// </summary>
        void SendNowClick(object sender, EventArgs e)
        {
            if (ViewModel?.SendMoneyAsyncCommand is IAsyncCommand command)
                TaskUtilities.FireAndForgetSafeAsync(command.ExecuteAsync(), ViewModel?.ErrorHandler);
        }
    }
}
