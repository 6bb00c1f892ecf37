/*
 * Drives an Android screen that turns an amount typed in AED into a list of receive-side rates,
 * with the heavy lifting in a view model of type T. FindControls caches the views, SetupControls
 * fills in fixed send-side defaults, and SubscribeToViewEvents wires the amount field and the
 * change-country view. User input flows into the view model through its commands and
 * OriginalAmount. View-model property changes come back through OnViewModelPropertyChanged, which
 * redraws the balance, country, busy state, rates list or minimum-amount error.
 */
using System;
using Android.App;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Java.Lang;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    /// <summary>
    /// Abstract base: concrete screens supply the view-model type and inherit all layout and
    /// binding logic.
    /// </summary>
    public abstract class MoneyTransferRatesActivityBase<T> : ActivityBase<T> where T : MoneyTransferRatesViewModelBase
    {
        #region Fields

        /// <summary>
        /// Its text is set once in SetupControls to the minimum-amount error; afterwards only its
        /// visibility changes.
        /// </summary>
        TextView _errorTextView;

        TextView _sendTextView;
        AppCompatImageView _countryImageView;
        TextView _balanceTitleTextView;
        TextView _balanceValueTextView;
        TextView _currencyTextView;
        EditTextEx _amountEditText;
        TextView _receiveTextView;
        NestedRecyclerView _recyclerView;
        OffsetDecorator _offsetDecorator;
        ElriFen _progressBar;

        #endregion

        #region Properties

        /// <summary>
        /// Exposed to subclasses, unlike the private fields, so derived screens can reach the
        /// selected-country views.
        /// </summary>
        protected AppCompatImageView SelectedCountryImageView { get; set; }

        protected View ChangeCountryView { get; set; }

        protected TextView SelectedCountryCurrencyTextView { get; set; }

        protected override int StatusBarColorResourceId { get; } = Resource.Color.header_blue;

        protected override int LayoutId { get; } = Resource.Layout.activity_money_transfer_rates;

        protected override string MainMenuItem { get; } = "/moneytransfer";

        #endregion

        #region Constructors

        public MoneyTransferRatesActivityBase()
        {

        }

        public MoneyTransferRatesActivityBase(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
            : base(handle, transfer)
        {

        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Whatever the request code, result code or data, a returning activity only triggers the
        /// view model's modal-result handling, which is started without being awaited.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
            ViewModel?.OnModalResultAsync();
        }

        protected override void FindControls()
        {
            // The base lookup runs first; after that each view is resolved from the layout set by
            // LayoutId.
            base.FindControls();

            _sendTextView = FindViewById<TextView>(Resource.Id.sendTextView);
            _countryImageView = FindViewById<AppCompatImageView>(Resource.Id.countryImageView);
            _balanceTitleTextView = FindViewById<TextView>(Resource.Id.balanceTitleTextView);
            _balanceValueTextView = FindViewById<TextView>(Resource.Id.balanceValueTextView);
            _currencyTextView = FindViewById<TextView>(Resource.Id.currencyTextView);
            _amountEditText = FindViewById<EditTextEx>(Resource.Id.amountEditText);
            _receiveTextView = FindViewById<TextView>(Resource.Id.receiveTextView);
            _recyclerView = FindViewById<NestedRecyclerView>(Resource.Id.recyclerView);
            _progressBar = FindViewById<ElriFen>(Resource.Id.progressBar);
            _errorTextView = FindViewById<TextView>(Resource.Id.errorTextView);
            SelectedCountryImageView = FindViewById<AppCompatImageView>(Resource.Id.selectedCountryImageView);
            SelectedCountryCurrencyTextView = FindViewById<TextView>(Resource.Id.selectedCountryCurrencyTextView);
            ChangeCountryView = FindViewById(Resource.Id.changeCountryView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // The send side is fixed: the flag for code "AE" and the AED currency label are
            // hard-coded rather than taken from the view model.
            _sendTextView.SetText(LocalizationHelpers.GetString("Send") + ":");
            _countryImageView?.SetImageResourceEx(this, ResourceHelpers.GetCountryFlagResourceId(this, "AE"));
            _currencyTextView.SetText("AED");
            _progressBar?.Show(false);

            if (_amountEditText != null)
            {
                // Pre-fills the amount as 25 formatted with 2 decimals, with an AED suffix drawn
                // by the control.
                string amount = CurrencyHelpers.GetFormattedAmountWithDecimals(25, 2);
                _amountEditText.SetText(amount);
                _amountEditText.SetSuffix(this, "AED");
            }

            _receiveTextView.SetText(LocalizationHelpers.GetString("Receive") + ":");
            // Balance views start hidden and stay hidden until a CardBalance change in
            // UpdateCardBalance shows them.
            _balanceTitleTextView.SetVisible(false);
            _balanceValueTextView.SetVisible(false);
            _errorTextView.SetText(LocalizationHelpers.GetError("MinimumAmount"));
            _errorTextView.SetVisible(false);

            SetupRatesRecyclerView();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // CardBalance and Country are applied on the calling thread, while the busy, rates and
            // minimum-amount changes are posted to the UI thread.
            switch (propertyName)
            {
                case nameof(MoneyTransferRatesViewModelBase.CardBalance):
                    UpdateCardBalance();
                    break;
                case nameof(MoneyTransferRatesViewModelBase.Country):
                    SetSelectedCountry();
                    break;
                case nameof(MoneyTransferRatesViewModelBase.IsBusy):
                // Both flags lead to SetIsBusy, which reads both values again, so either change
                // redraws the combined state.
                case nameof(MoneyTransferRatesViewModelBase.IsSendingMoney):
                    RunOnUiThread(SetIsBusy);
                    break;
                case nameof(MoneyTransferRatesViewModelBase.Rates):
                    RunOnUiThread(UpdateRates);
                    break;
                case nameof(MoneyTransferRatesViewModelBase.AmountIsBelowMinimum):
                    RunOnUiThread(() => _errorTextView.SetVisible(ViewModel?.AmountIsBelowMinimum ?? false));
                    break;
            }
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            // Refreshes only the country and the rates; the balance is redrawn only when
            // CardBalance changes.
            SetSelectedCountry();
            UpdateRates();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            if (_amountEditText != null)
            {
                _amountEditText.FocusChange += OnAmountEditTextFocusChange;
                _amountEditText.TextChanged += OnAmountTextChanged;
            }

            if (ChangeCountryView != null)
                ChangeCountryView.Click += OnChangeCountryViewClick;
        }

        protected override void UnsubscribeFromViewEvents()
        {
            // Mirrors SubscribeToViewEvents so no handler stays attached; the base call comes
            // last, the reverse of subscribing.
            if (_amountEditText != null)
            {
                _amountEditText.FocusChange -= OnAmountEditTextFocusChange;
                _amountEditText.TextChanged -= OnAmountTextChanged;
            }

            if (ChangeCountryView != null)
                ChangeCountryView.Click -= OnChangeCountryViewClick;

            base.UnsubscribeFromViewEvents();
        }

        #endregion

        #region Private methods

        void OnChangeCountryViewClick(object sender, EventArgs e)
        {
            // The task is not awaited; failures go to the view model's ErrorHandler.
            ViewModel?.ChangeCountryAsyncCommand?
                .ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        void UpdateCardBalance()
        {
            // The balance shows only when CardStatus matches "Active" via EqualsCI and the
            // subscription flag is exactly true; a null anywhere in the chain hides it.
            bool isBalanceEnquirySupported = (ViewModel?.CardBalance?.CardStatus?.EqualsCI("Active") ?? false) &&
                                             ViewModel?.CardBalance?.IsSubscribedToBalanceEnquiry == true;

            _balanceTitleTextView.SetVisible(isBalanceEnquirySupported);
            _balanceValueTextView.SetVisible(isBalanceEnquirySupported);

            if (isBalanceEnquirySupported)
            {
                // The title is styled with the GothamBook font, a dark gray color and size 14
                // before ": " is appended.
                var formattedBalanceText = SpannableHelpers.GetFormattedText(this,
                    Resource.Font.GothamBook,
                    LocalizationHelpers.GetString("CurrentBalance") + ": ",
                    Resource.Color.c3_darker_gray, 14, false);

                _balanceTitleTextView.SetTextFormatted(formattedBalanceText);

                var amount = ViewModel?.CardBalance?.BalanceAmount;
                // This assumes ViewModel and Country are non-null whenever the balance is
                // shown; a null Country throws here.
                var balanceFormatted = CardBalanceHelpers.GetFormattedMoneyTransferCardBalance(this, amount, 2, ViewModel.Country.Currency);
                _balanceValueTextView.SetTextFormatted(balanceFormatted);
            }
        }

        void OnAmountTextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            _errorTextView.SetVisible(false);

            // The handler detaches itself because SetText below raises TextChanged again; without
            // this, reformatting would call back into this method.
            _amountEditText.TextChanged -= OnAmountTextChanged;

            _amountEditText.SetText(CurrencyHelpers.GetFormattedAmountWithDecimals(_amountEditText.Text));
            // Moves the cursor to the end, since replacing the text would otherwise reset its
            // position.
            _amountEditText.SetSelection(_amountEditText.Text.Length);

            // If the formatted text does not parse, amount stays 0, and 0 is still sent to the
            // view model.
            decimal.TryParse(_amountEditText.Text, out decimal amount);

            ViewModel?.UpdateReceiveAmountAsyncCommand?
                .ExecuteAsync(amount).FireAndForgetSafeAsync();

            // Reattached only after the rewrite, so the next user keystroke is handled again.
            _amountEditText.TextChanged += OnAmountTextChanged;
        }

        void SetupRatesRecyclerView()
        {
            if (_recyclerView == null)
                return;

            // A fresh layout manager is set on each call, but the decorator is added only once, so
            // repeated calls do not stack spacing.
            LinearLayoutManager layoutManager = new LinearLayoutManager(this);
            _recyclerView.SetLayoutManager(layoutManager);
            if (_offsetDecorator == null)
            {
                _offsetDecorator = new OffsetDecorator(this, 4);
                _recyclerView.AddItemDecoration(_offsetDecorator);
            }
        }

        void OnAmountEditTextFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (_amountEditText == null)
                return;

            var hasFocus = e.HasFocus;
            // Swaps the bottom-border drawable to show focus; losing focus does nothing else.
            _amountEditText.SetBackgroundResource(hasFocus ? Resource.Drawable.bottom_border_selected : Resource.Drawable.bottom_border);

            if (!hasFocus)
                return;

            _errorTextView.SetVisible(false);
            // On gaining focus the current amount is stored as OriginalAmount, but only if it
            // parses.
            if (ViewModel != null && decimal.TryParse(_amountEditText.Text, out decimal amount))
                ViewModel.OriginalAmount = amount;
        }

        void SetIsBusy()
        {
            bool isBusy = ViewModel?.IsBusy ?? false;
            bool isSendingMoney = ViewModel?.IsSendingMoney ?? false;

            // The list hides only for IsBusy, while progress and input locking follow either flag.
            // For example, IsBusy false and IsSendingMoney true keeps the list visible, shows
            // progress and disables the amount field.
            _recyclerView.SetVisible(!isBusy, true);
            _progressBar?.Show(isBusy || isSendingMoney);
            _amountEditText.SetEnabled(!isBusy && !isSendingMoney);
        }

        void SetSelectedCountry()
        {
            // A null Country passes a null code and currency through to the helpers.
            SelectedCountryImageView?.SetImageResourceEx(this, ResourceHelpers.GetCountryFlagResourceId(this, ViewModel?.Country?.Code2));
            SelectedCountryCurrencyTextView.SetText(ViewModel?.Country?.Currency);
        }

        void UpdateRates()
        {
            if (_recyclerView == null)
                return;

            // Each update builds a new adapter and replaces the old one, handing it the rates
            // together with the send command that the rows use.
            MoneyTransferRatesAdapter movesAdapter = new MoneyTransferRatesAdapter();
            movesAdapter.SetData(this, ViewModel?.Rates, ViewModel?.SendNowAsyncCommand);
            _recyclerView.SetAdapter(movesAdapter);
        }

        #endregion
    }
}
