/*
 * Drives the dashboard money-transfer card. SetupTransferChargeView fills in the flag, an icon
 * chosen by nationality and the localized labels, and each later view-model property change
 * refreshes one part of the card. The best-price label and the rates text are written by two
 * paths. One is UpdateLoyaltyFirstTransfer, which goes through UpdateBestPriceView and
 * UpdateBestPriceLabel. The other is SetupTransferChargeView, which writes them directly for a
 * UserNationality of "PAK", where UpdateBestPriceView does nothing. The send button starts the
 * view model's send command without awaiting it.
 */
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using System;
using System.Text;

namespace BelteZo.Droid.Core.Dashboard
{
    public class MoneyTransferChargeFragment : FragmentBase<MoneyTransferChargeViewModel>
    {
        #region Fields
        private TextView _exchangeRateTextView;
        private AppCompatImageView _sendMoneyCountryImageView;
        private AppCompatImageView _firstTransferFreeImageView;
        private AppCompatImageView _transferChargeImageView;
        private TextView _c3RatesTextView;
        private TextView _exchangeHouseText;
        private TextView _exchangeHouseRateText;
        private TextView _bestPriceTextView;
        private TextView _transferChargeTextView;
        private TextView _startsAtTextView;
        private ButtonWithSpinner _sendButton;
        private View _separatorView;
        #endregion

        #region Constructors
        public MoneyTransferChargeFragment()
        {
        }
        #endregion

        #region Properties
        protected override int LayoutId => Resource.Layout.layout_dashboard_money_transfer_charge;
        #endregion

        #region Protected methods
        /// <summary>
        /// Caches the card's views from the inflated layout. The update methods below read these
        /// fields, and most of their calls are skipped when a field came back null.
        /// </summary>
        protected override void FindControls(View view)
        {
            base.FindControls(view);
            _exchangeRateTextView = view.FindViewById<TextView>(Resource.Id.exchangeRateTextView);
            _sendMoneyCountryImageView = view.FindViewById<AppCompatImageView>(Resource.Id.sendMoneyCountryImageView);
            _c3RatesTextView = view.FindViewById<TextView>(Resource.Id.c3RatesTextView);
            _firstTransferFreeImageView = view.FindViewById<AppCompatImageView>(Resource.Id.firstTransferFreeImageView);
            _transferChargeImageView = view.FindViewById<AppCompatImageView>(Resource.Id.transferChargeImageView);
            _bestPriceTextView = view.FindViewById<TextView>(Resource.Id.bestPriceTextView);
            _transferChargeTextView = view.FindViewById<TextView>(Resource.Id.transferChargeTextView);
            _startsAtTextView = view.FindViewById<TextView>(Resource.Id.startsAtTextView);
            _sendButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.sendButton);
            _exchangeHouseText = view.FindViewById<TextView>(Resource.Id.exchangeHouseText);
            _exchangeHouseRateText = view.FindViewById<TextView>(Resource.Id.exchangeHouseRateText);
            _separatorView = view.FindViewById<View>(Resource.Id.separatorView);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);
            SetupTransferChargeView();
        }

        /// <summary>
        /// Maps each changed property to the refresh that depends on it. Names not listed are left
        /// to the base class. IsLoyalty and MoneyTransferFees share one refresh because both feed
        /// the same best-price decision.
        /// </summary>
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(ViewModel.UserNationality):
                    SetupTransferChargeView();
                    break;
                case nameof(ViewModel.IsFirstTransfer):
                    UpdateFirstTransfer();
                    break;
                case nameof(ViewModel.IsLoyalty):
                    UpdateLoyaltyFirstTransfer();
                    break;
                case nameof(ViewModel.MoneyTransferFees):
                    UpdateLoyaltyFirstTransfer();
                    break;
                case nameof(ViewModel.DraraRixRates):
                    {
                        // Returning here has the same effect as break, because nothing follows the
                        // switch.
                        if (_exchangeRateTextView == null)
                        {
                            return;
                        }

                        _exchangeRateTextView?.SetText(ViewModel?.DraraRixRates);
                        break;
                    }
                case nameof(ViewModel.ExchangeHouseRates):
                    UpdateExchangeHousePrice();
                    break;
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            // Paired with UnbindClick in UnsubscribeFromViewEvents using the same handler, so each
            // subscribe is undone by its matching unsubscribe.
            _sendButton?.BindClick(SendNowClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _sendButton?.UnbindClick(SendNowClick);
            base.UnsubscribeFromViewEvents();
        }
        #endregion
        #region Private methods
        /// <summary>
        /// The transfer counts as free when the user is a loyalty user or on a first transfer. Then
        /// the title is the localized Free string and the value is the fixed text "AED 0".
        /// Otherwise the title is the best-price string and the value is MoneyTransferFees.
        /// Example: IsLoyalty false and IsFirstTransfer true give the title Free and the value "AED
        /// 0".
        /// </summary>
        private void UpdateLoyaltyFirstTransfer()
        {
            if (ViewModel != null)
            {
                var isLoyaltyTransfer = ViewModel.IsLoyalty || ViewModel.IsFirstTransfer;
                var bestPriceValue = isLoyaltyTransfer ? string.Format("{0} {1}", "AED", 0) : ViewModel?.MoneyTransferFees;
                var title = isLoyaltyTransfer ? LocalizationHelpers.GetString("MT_DashboardCard_Free") : LocalizationHelpers.GetString("MT_DashboardCard_BestPrice");
                UpdateBestPriceView(title, bestPriceValue);
            }
        }
        /// <summary>
        /// Skips the update when UserNationality equals "PAK", ignoring case. For that nationality
        /// SetupTransferChargeView has already set the label to Free and hidden the rates text.
        /// </summary>
        private void UpdateBestPriceView(string title, string price)
        {
            if (ViewModel != null && !StringsHelpers.EqualsCI(ViewModel.UserNationality, "PAK"))
            {
                UpdateBestPriceLabel(title, price);
            }
        }
        /// <summary>
        /// For "PAK" the rate is drawn bold, black and at size 18, followed by a line break and the
        /// localized below-370 note in regular red at size 8, and the separator is set to gone. A
        /// missing note becomes an empty string. Other nationalities get the plain rate text, and
        /// the separator is left as it is.
        /// </summary>
        private void UpdateExchangeHousePrice()
        {
            if (_exchangeHouseRateText != null)
            {
                if (StringsHelpers.EqualsCI(ViewModel?.UserNationality, "PAK"))
                {
                    var htmlCharSequence = SpannableHelpers.GetFormattedText(Activity, Resource.Font.bold, ViewModel.ExchangeHouseRates, Resource.Color.black, 18, isUnderlined: false);
                    var htmlCharToSequence = SpannableHelpers.GetFormattedText(Activity, Resource.Font.regular, LocalizationHelpers.GetString("MT_Dashboard_TransferFee_Below370Text") ?? string.Empty, Resource.Color.red_c3, 8, isUnderlined: false);
                    _exchangeHouseRateText.SetTextFormatted(SpannableHelpers.Concat(htmlCharSequence,
                        new Java.Lang.String(Environment.NewLine), htmlCharToSequence));
                    _separatorView?.SetVisible(false, setToInvisibleInsteadOfGone: false);
                }
                else
                {
                    _exchangeHouseRateText?.SetText(ViewModel?.ExchangeHouseRates);
                }
            }
        }
        /// <summary>
        /// Shows the free-first-transfer image only when IsFirstTransfer is true. A null view model
        /// counts as false, which collapses the image to gone rather than invisible.
        /// </summary>
        private void UpdateFirstTransfer()
        {
            var isFirstTransfer = ViewModel?.IsFirstTransfer ?? false;
            _firstTransferFreeImageView.SetVisible(isFirstTransfer, setToInvisibleInsteadOfGone: false);
        }
        /// <summary>
        /// Runs on setup and again whenever UserNationality changes, and keeps the send button busy
        /// from start to end. The three nationality checks are separate ifs that ignore case. Any
        /// other nationality keeps the icon set by the layout or an earlier call.
        /// </summary>
        private void SetupTransferChargeView()
        {
            if (ViewModel != null)
            {
                _sendButton?.SetIsBusy(true);
                var countryFlagResourceId = ResourceHelpers.GetCountryFlagResourceId(Activity, ViewModel.SelectedCountryFlagCode);
                _sendMoneyCountryImageView?.SetImageResourceEx(Activity, countryFlagResourceId);
                if (StringsHelpers.EqualsCI(ViewModel?.UserNationality, "IND"))
                {
                    _transferChargeImageView?.SetImageResourceEx(Activity, Resource.Drawable.receive_money_tranfer_icon);
                }
                if (StringsHelpers.EqualsCI(ViewModel?.UserNationality, "PAK"))
                {
                    _transferChargeImageView?.SetImageResourceEx(Activity, Resource.Drawable.paknationmsg);
                    _bestPriceTextView?.SetText(LocalizationHelpers.GetString("MT_DashboardCard_Free"));
                    _c3RatesTextView?.SetVisible(false);
                }
                if (StringsHelpers.EqualsCI(ViewModel?.UserNationality, "NPL"))
                {
                    _transferChargeImageView?.SetImageResourceEx(Activity, Resource.Drawable.nepalnation);
                }

                _transferChargeTextView?.SetText(LocalizationHelpers.GetString("MT_DashboardCard_TransferCharge"));
                _startsAtTextView?.SetText(LocalizationHelpers.GetString("MT_DashboardCard_StartsAt"));
                _exchangeHouseText?.SetText(LocalizationHelpers.GetString("MT_Dashboard_TransferFee_BankExchangeTitle"));
                _sendButton?.SetText(LocalizationHelpers.GetString("MoneyTransfer_DashboardCard_SendMoneyNow"));
                _sendButton?.SetIsBusy(false);
            }
        }
        /// <summary>
        /// Shows or hides the rates text by comparing the title with the localized Free string,
        /// ignoring case. A Free title hides the text, and any other title shows it with the given
        /// value.
        /// </summary>
        private void UpdateBestPriceLabel(string title, string value)
        {
            if (_bestPriceTextView != null)
            {
                _bestPriceTextView.SetText(title);
            }
            if (!StringsHelpers.EqualsCI(title, LocalizationHelpers.GetString("MT_DashboardCard_Free")))
            {
                _c3RatesTextView?.SetVisible(true);
                _c3RatesTextView?.SetText(value);
            }
            else
            {
                _c3RatesTextView?.SetVisible(false);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Does nothing without a view model or command. Otherwise it starts the command without
        /// awaiting it and routes failures to the view model's ErrorHandler.
        /// </summary>
        private void SendNowClick(object sender, EventArgs e)
        {
            var command = ViewModel?.SendMoneyAsyncCommand;
            if (command == null)
            {
                return;
            }
            TaskUtilities.FireAndForgetSafeAsync(command.ExecuteAsync(), ViewModel?.ErrorHandler);
        }
        #endregion
    }
}
