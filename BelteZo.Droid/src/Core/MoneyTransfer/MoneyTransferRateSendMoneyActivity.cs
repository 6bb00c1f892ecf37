/*
 * Runs a portrait-only money transfer screen where the user types an amount to send in AED or an
 * amount to receive in the destination currency, and keeps the two fields in step using the view
 * model's cached rate. View model property changes arrive through OnViewModelPropertyChanged and
 * are routed to update methods for the rate label, card balance, country flag and busy state. A
 * field's TextChanged handler is attached only while that field has focus, and each handler
 * detaches itself and the other field's handler while it rewrites text, so one edit cannot bounce
 * back and forth. Send-amount edits above 1 start a 2-second timer that asks the view model for
 * live rates on the UI thread. When a guided walkthrough is active and not yet marked shown, a
 * tooltip with audio highlights the main controls and logs seen and cancel events.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Controls.Tooltip;
using BelteZo.Droid.Controls.Tooltip.Helpers;
using BelteZo.Droid.Controls.Tooltip.Settings;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using System;
using System.Collections.Generic;
using System.Timers;
using Globals = BelteZo.Base.Services.Helpers.Globals;
using StringsHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;
using Timer = System.Timers.Timer;
using BelteZo.Base.Utilities;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class MoneyTransferRateSendMoneyActivity : ActivityBase<MoneyTransferRateSendMoneyViewModel>, IOnCloseListener
    {
        /// <summary>
        /// Lower bound for the send amount, in the send field's AED units. Below it the error text
        /// is shown and live rates are not requested, and the send field starts at this value.
        /// </summary>
        private const decimal MinimumSendAmount = 25;
        /// <summary>
        /// Shared key for the walkthrough media lookup, the hint text lookups and the video help
        /// navigation, so all three resolve content for the same screen.
        /// </summary>
        private const string SendMoneyScreenKey = "MoneyTransfer_SendMoney";

        private ButtonWithSpinner _sendButton;
        private TextView _rateValueTextView;
        private EditTextEx _sendAmountEditText;
        private EditTextEx _receiveAmountEditText;
        private LinearLayout _changeCountryLinearLayout;
        private AppCompatImageView _sendCountryFlagImageView;
        private AppCompatImageView _receiveCountryFlagImageView;
        private ElriFen _rateProgressBar;
        private TextView _errorTextView;
        private TextView _sendTitleTextView;
        private TextView _balanceTitleTextView;
        private TextView _balanceValueTextView;
        private TextView _receiveTitleTextView;
        private TextView _rateTitleTextView;
        private TextView _transferBannerTextView;
        private Tooltip _tooltip;
        private AppCompatImageView _helpImageView;
        /// <summary>
        /// Together with the next flag, makes the first-focus logging command run at most once per
        /// activity instance for each amount field.
        /// </summary>
        private bool _isReceiveAmountEventLogged;
        private bool _isSendAmountEventLogged;
        /// <summary>
        /// Timer for the live-rate fetch after send edits. It is replaced on each send-amount edit
        /// and set to null after it fires or is cancelled.
        /// </summary>
        private Timer _liveRateTimers;

        protected override int LayoutId => Resource.Layout.LayoutMoneyTransferRateSendMoney;
        protected override int StatusBarColorResourceId => Resource.Color.MoneyTransfer;
        protected override string MainMenuItem => "/moneytransfer";

        protected override int GetToolbarLayoutId()
        {
            // The toolbar layout with the help icon is used only when stories are enabled;
            // FindToolbarControls then looks up the icon in whichever layout was inflated.
            return NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled ? Resource.Layout.ToolbarWithBackAndTitleAndHelp : Resource.Layout.ToolbarWithBackAndTitle;
        }

        protected override void FindToolbarControls()
        {
            base.FindToolbarControls();

            // Null if there is no toolbar or the inflated toolbar layout has no view with this id.
            _helpImageView = Toolbar?.FindViewById<AppCompatImageView>(Resource.Id.imageViewToolbarHelp);
        }

        protected override void SetupToolbarControls()
        {
            base.SetupToolbarControls();
            // With stories enabled, the help icon shows an animated image and the toolbar height
            // is set from the tooltip toolbar dimension. Otherwise the icon is only hidden.
            if (NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled)
            {
                _helpImageView.SetVisible(true);
                _helpImageView.LoadGIF(this, Resource.Drawable.ic_help_icon);
                if (Toolbar?.LayoutParameters != null)
                {
                    Toolbar.LayoutParameters.Height = (int)Resources.GetDimension(Resource.Dimension.C3_Tooltip_Toolbar_Height);
                }

                return;
            }

            _helpImageView.SetVisible(false);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The walkthrough tooltip is built only while the guided walkthrough is active and
            // this screen has not been flagged as shown; otherwise creation ends after the base
            // call.
            if (!NavigationServiceParameters.MoneyTransfer.IsInMTGuidedWalkthrough ||
                Globals.GuidedWalkthrough.IsShownInSendMoneyScreen)
            {
                return;
            }

            var gwMedia = NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughMultimedia;
            // A null list or a list with no entry for this screen key falls back to an empty URL.
            var url = gwMedia?.First(x => x.Identifier == SendMoneyScreenKey)?.Url ?? string.Empty;
            // Title and description are both looked up by this screen's key and the walkthrough
            // country.
            var title = GuidedWalkthroughHelpers.GetHintText(SendMoneyScreenKey,
                NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry);
            var description = GuidedWalkthroughHelpers.GetHintDescriptionText(SendMoneyScreenKey,
                NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry);

            // One tooltip covers both flags, both amount fields and the send button, with the
            // arrow at the bottom. Audio comes from the URL resolved above. Passing this activity
            // as the external close listener routes a user close to OnClose.
            _tooltip = Tooltip.Make(this, new View[] { _sendCountryFlagImageView, _sendAmountEditText, _receiveCountryFlagImageView, _receiveAmountEditText, _sendButton }, title, description, (int)IndicatorDirection.Bottom)
                .WithAudio(url, true, true)
                .WithCustomSettings(new TooltipSettings
                {
                    TextColor = Android.Graphics.Color.White,
                    Gravity = GravityFlags.Bottom,
                })
                .WithOverlay(new OverlaySettings
                {
                    HighlightRadius = 8,
                    HighlightShape = HighlightShapes.RectangularRounded,
                    IsMatchParent = true,
                    Offset = 0f,
                    WindowBackgroundColor = Android.Graphics.Color.Black,
                })
                .WithIndicator(new IndicatorSettings { Color = Android.Graphics.Color.Black, Type = IndicatorType.ArrowHeadPopup })
                .WithAnimation()
                .WithCloseButton(true)
                .WithDismiss(false, false, true)
                .WithExternalCloseListener(this)
                .Setup();

            _tooltip?.Show();

            // In the without-banner experiment the shown flag stays unset, so the tooltip appears
            // again whenever the activity is created during the walkthrough.
            if (!Globals.GuidedWalkthrough.IsInGwWithoutBannerExperiment)
            {
                Globals.GuidedWalkthrough.IsShownInSendMoneyScreen = true;
            }

            // The seen event carries the view model's navigation key, or an empty string when
            // there is none.
            var gwSeenEventData = new Dictionary<string, string>
            {
                ["Source"] = ViewModel?.NavigationKey ?? string.Empty,
            };
            ViewModel?.EventTracker?.Log("v2_transfer_gw_seen", gwSeenEventData);
        }

        protected override void Cleanup()
        {
            _sendButton = null;
            // Dismissing before dropping the reference removes the overlay along with the
            // activity's cleanup.
            _tooltip?.Dismiss();
            _tooltip = null;
            base.Cleanup();
        }

        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);

            // The send button spinner reflects both general busy state and an in-flight send, so
            // it keeps spinning while sending even after IsBusy clears.
            var isSendingMoney = ViewModel?.IsSendingMoney ?? false;

            _rateValueTextView.SetVisible(isBusy == false);
            _sendAmountEditText.SetEnabled(isBusy == false);
            _rateProgressBar?.Show(isBusy);
            // A null busy state counts as busy for the button through GetValueOrDefault(true). The
            // rate label and send field use isBusy == false, so null also hides the rate and
            // disables the field. Example: isBusy null gives hidden rate, disabled send field and
            // a spinning button.
            _sendButton?.SetIsBusy(isBusy.GetValueOrDefault(true) || isSendingMoney);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(ViewModel.CachedRate):
                    UpdateFxRate();
                    break;

                case nameof(ViewModel.CardBalance):
                    UpdateCardBalance();
                    break;

                case nameof(ViewModel.Country):
                    UpdateCountry();
                    break;

                case nameof(ViewModel.MoneyTransferLiveRates):
                    SetRatesUI();
                    break;

                // Both properties lead to the same call because the button state depends on both
                // values.
                case nameof(ViewModel.IsBusy):
                case nameof(ViewModel.IsSendingMoney):

                    SetIsBusyViewState(ViewModel?.IsBusy);
                    break;

                case nameof(ViewModel.ReceiveAmount):
                    // Rounded to 2 places with decimal banker's rounding, so 91.8456 shows as
                    // 91.85 and 91.845 shows as 91.84.
                    _receiveAmountEditText.SetText(Math.Round(ViewModel.ReceiveAmount, 2).ToString());
                    break;

                case nameof(ViewModel.DisableReceiveAmountFieldEdit):
                    // The receive field is disabled only when the transfer method is Western Union
                    // and the flag is set; any other combination re-enables it.
                    var shouldFieldBeDisabled = ViewModel.TransferMethod?.IsWesternUnion == true && ViewModel.DisableReceiveAmountFieldEdit;
                    _receiveAmountEditText.SetEnabled(!shouldFieldBeDisabled);
                    break;
            }
        }

        private void SetRatesUI()
        {
            if (ViewModel?.MoneyTransferLiveRates is not null)
            {
                // The "ml" culture uses font size 9 and every other culture uses 12; UpdateFxRate
                // applies the same rule.
                var fontSize = StringsHelpers.EqualsCI(LocalizationHelpers.CurrentCulture, "ml") ? 9 : 12;
                var timeInterval = SpannableHelpers.GetFormattedText(this, Resource.String.timeInterval,
                     ViewModel.MoneyTransferLiveRates.Rate, Resource.Color.TextPrimary, fontSize, false);
                _rateValueTextView.SetTextFormatted(timeInterval);
                // The converted amount is written as given, without rounding. If the receive field
                // has focus, its attached TextChanged handler reformats this text and recomputes
                // the send amount.
                _receiveAmountEditText.SetText(ViewModel.MoneyTransferLiveRates.ConvertedAmount);
                var amount = _sendAmountEditText.GetAmount();
                // The error follows the amount currently in the send field, not the converted
                // amount.
                _errorTextView.SetVisible(amount < MinimumSendAmount);
            }
        }

        protected override void FindControls()
        {
            base.FindControls();

            _sendButton = FindViewById<ButtonWithSpinner>(Resource.Id.buttonWithSpinnerSendNow);
            _sendAmountEditText = FindViewById<EditTextEx>(Resource.Id.editTextExSendAmount);
            _receiveAmountEditText = FindViewById<EditTextEx>(Resource.Id.editTextExReceiveAmount);
            _rateValueTextView = FindViewById<TextView>(Resource.Id.textViewRateValue);
            _changeCountryLinearLayout = FindViewById<LinearLayout>(Resource.Id.linearLayoutChangeCountry);
            _sendCountryFlagImageView = FindViewById<AppCompatImageView>(Resource.Id.imageViewSendCountryFlag);
            _receiveCountryFlagImageView = FindViewById<AppCompatImageView>(Resource.Id.imageViewReceiveCountryFlag);
            _rateProgressBar = FindViewById<ElriFen>(Resource.Id.elriFenRate);
            _errorTextView = FindViewById<TextView>(Resource.Id.textViewError);
            _sendTitleTextView = FindViewById<TextView>(Resource.Id.textViewSendTitle);
            _balanceTitleTextView = FindViewById<TextView>(Resource.Id.textViewBalanceTitle);
            _balanceValueTextView = FindViewById<TextView>(Resource.Id.textViewBalanceValue);
            _receiveTitleTextView = FindViewById<TextView>(Resource.Id.textViewReceiveTitle);
            _rateTitleTextView = FindViewById<TextView>(Resource.Id.textViewRateTitle);
            _transferBannerTextView = FindViewById<TextView>(Resource.Id.textViewTransferBanner);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            _errorTextView.SetText(LocalizationHelpers.GetError("MinimumAmount", true));
            _sendTitleTextView.SetText($"{LocalizationHelpers.GetString("Send")}: ");
            _receiveTitleTextView.SetText($"{LocalizationHelpers.GetString("Receive")}: ");
            // The rate label therefore reads as destination-currency units per 1 AED, which
            // matches receive = send × rate in the text handlers.
            _rateTitleTextView.SetText($"1 AED = ");
            _sendButton.SetText(LocalizationHelpers.GetString("CTA_SendNow"));
            _errorTextView.SetVisible(false);
            SetupSendAmountEditText();
            SetupReceiveAmountEditText();
            SetupTransferBannerView();

            // Applies the beneficiary smart default with the cached rate, or 0 without a view
            // model. UpdateFxRate applies it again when a rate arrives.
            UpdateDefaultAmounts(ViewModel?.CachedRate ?? default);
            // Initial editability of the receive field only; a later DisableReceiveAmountFieldEdit
            // change sets it again.
            _receiveAmountEditText.SetEnabled(!Globals.MoneyTransfer.WUComplianceChangesEnabled);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // Only click and focus handlers are attached here. TextChanged handlers are added when
            // a field gains focus.
            _sendButton.BindClick(SendNowClick);
            _changeCountryLinearLayout.BindClick(ChangeCountryLinearLayoutClick);
            if (_sendAmountEditText is not null)
            {
                // Both fields are capped at 15 characters; UnsubscribeFromViewEvents removes the
                // filters again.
                _sendAmountEditText.AddFilters(new InputFilterLengthFilter(15));
                _sendAmountEditText.FocusChange += OnSendAmountEditTextFocusChange;
            }

            if (_receiveAmountEditText is not null)
            {
                _receiveAmountEditText.AddFilters(new InputFilterLengthFilter(15));
                _receiveAmountEditText.FocusChange += OnReceiveAmountEditTextFocusChange;
            }

            _helpImageView.BindClick(OnHelpImageViewClicked);
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a pool thread, so reading the EditText and running
        /// the command is moved onto the UI thread. Stopping and dropping the timer makes each one
        /// fire once.
        /// </summary>
        private void DoOnLiveRateTimersElapsed(object sender, ElapsedEventArgs e)
        {
            RunOnUiThread(() => { GetLiveRates(); });
            _liveRateTimers.Stop();
            _liveRateTimers = null;
        }

        private void GetLiveRates()
        {
            if (_sendAmountEditText == null)
            {
                return;
            }

            // The raw field text is parsed as a decimal, and the fetch runs only when it is at
            // least 25.
            var amount = _sendAmountEditText.Text;
            if (!string.IsNullOrWhiteSpace(amount))
            {
                var sendAmount = Convert.ToDecimal(amount);
                if (sendAmount >= MinimumSendAmount)
                {
                    // The result comes back through the MoneyTransferLiveRates property change,
                    // which calls SetRatesUI.
                    ViewModel?.GetLiveRatesAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync();
                }
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            // Mirrors SubscribeToViewEvents, and also removes the TextChanged handlers that are
            // attached while a field has focus.
            _sendButton.UnbindClick(SendNowClick);
            _changeCountryLinearLayout.UnbindClick(ChangeCountryLinearLayoutClick);
            if (_sendAmountEditText is not null)
            {
                _sendAmountEditText.RemoveInputFilters();
                _sendAmountEditText.TextChanged -= OnSendAmountTextChanged;
                _sendAmountEditText.FocusChange -= OnSendAmountEditTextFocusChange;
            }

            if (_receiveAmountEditText is not null)
            {
                _receiveAmountEditText.RemoveInputFilters();
                _receiveAmountEditText.TextChanged -= OnReceiveAmountTextChanged;
                _receiveAmountEditText.FocusChange -= OnReceiveAmountEditTextFocusChange;
            }

            if (_liveRateTimers is not null)
            {
                // Detaches a pending timer's handler so it cannot start a fetch after the views
                // are unsubscribed.
                _liveRateTimers.Elapsed -= DoOnLiveRateTimersElapsed;
            }

            _helpImageView.UnbindClick(OnHelpImageViewClicked);
            base.UnsubscribeFromViewEvents();
        }

        protected override void OnPause()
        {
            // Audio pauses when the screen pauses. OnStop dismisses and clears the tooltip, so it
            // returns only if OnCreate runs again.
            _tooltip?.GetAudioPlayer().Pause();
            base.OnPause();
        }
        protected override void OnStop()
        {
            _tooltip?.Dismiss();
            _tooltip = null;
            base.OnStop();
        }

        /// <summary>
        /// Called by the tooltip when the user closes it. Logs the cancel with the navigation key
        /// and updates the walkthrough status without awaiting it.
        /// </summary>
        public void OnClose(Tooltip tooltip)
        {
            var gwCanceldEventData = new Dictionary<string, string>
            {
                ["CancelSource"] = ViewModel?.NavigationKey ?? string.Empty,
            };
            ViewModel?.EventTracker?.Log("v2_transfer_gw_cancel", gwCanceldEventData);

            GuidedWalkthroughHelpers.UpdateMTGuidedWalkthroughStatus(false, true).FireAndForgetSafeAsync();
        }

        private void SendNowClick(object sender, EventArgs e)
        {
            // Failures of the send command go to the view model's ErrorHandler.
            ViewModel?.SendNowAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        private void UpdateFxRate()
        {
            // Falls back to 0 when there is no view model.
            var fxRate = ViewModel?.CachedRate ?? default;

            // The smart default is applied again with each new rate, so the amount derived from
            // the rate follows it.
            UpdateDefaultAmounts(fxRate);

            if (_rateValueTextView is null)
            {
                return;
            }

            if (ViewModel is null)
            {
                _rateValueTextView.SetText(string.Empty);
            }
            else
            {
                var fontSize = StringsHelpers.EqualsCI(LocalizationHelpers.CurrentCulture, "ml") ? 9 : 12;
                // The rate is shown to 2 places, for example 22.4567 shows as 22.46.
                var rateFormatted = SpannableHelpers.GetFormattedText(this, Resource.String.timeInterval,
                     Math.Round(fxRate, 2).ToString(), Resource.Color.TextPrimary, fontSize, false);
                _rateValueTextView.SetTextFormatted(rateFormatted);
            }
        }

        private void ChangeCountryLinearLayoutClick(object sender, EventArgs e)
        {
            ViewModel?.ChangeCountryAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        /// <summary>
        /// Attached only while the send field has focus. It cancels any pending timer, reformats
        /// the text with its own handler detached so SetText does not recurse, and sets the error.
        /// It then pushes the amount to the view model, mirrors it into the receive field and
        /// restarts the timer before reattaching.
        /// </summary>
        private void OnSendAmountTextChanged(object sender, TextChangedEventArgs e)
        {
            if (_liveRateTimers is not null)
            {
                _liveRateTimers.Elapsed -= DoOnLiveRateTimersElapsed;
                _liveRateTimers.Stop();
                _liveRateTimers = null;
            }

            if (_sendAmountEditText is null)
            {
                return;
            }

            _sendAmountEditText.TextChanged -= OnSendAmountTextChanged;

            _sendAmountEditText.SetText(CurrencyHelpers.GetFormattedAmountWithDecimals(_sendAmountEditText.Text));
            // Replacing the text would otherwise leave the caret away from the end while the user
            // types.
            _sendAmountEditText.SetSelection(_sendAmountEditText.Text.Length);

            var sendAmount = _sendAmountEditText.GetAmount();
            _errorTextView.SetVisible(sendAmount < MinimumSendAmount);

            ViewModel?.UpdateSendAmountAsyncCommand?.ExecuteAsync(sendAmount).FireAndForgetSafeAsync();

            if (_sendAmountEditText.HasFocus && _receiveAmountEditText is not null)
            {
                // Receive = send × cached rate, for example 100 × 22.4567 = 2245.67. The receive
                // handler is detached around the write so the receive side does not recompute the
                // send amount.
                var receiveAmount = sendAmount * (ViewModel?.CachedRate ?? default);
                _receiveAmountEditText.TextChanged -= OnReceiveAmountTextChanged;
                _receiveAmountEditText.SetText(Math.Round(receiveAmount, 2).ToString());
                _receiveAmountEditText.TextChanged += OnReceiveAmountTextChanged;
            }

            // Only amounts above 1 start the timer, and GetLiveRates still checks the 25 minimum
            // when it fires. Each edit replaces the timer, so only the last edit within 2000 ms
            // triggers a fetch.
            if (sendAmount > 1)
            {
                _liveRateTimers = new Timer();
                _liveRateTimers.Interval = 2000;
                _liveRateTimers.Enabled = true;
                _liveRateTimers.Elapsed += DoOnLiveRateTimersElapsed;
            }

            _sendAmountEditText.TextChanged += OnSendAmountTextChanged;
        }

        private void UpdateCardBalance()
        {
            // Balance is shown only for a card whose status equals "Active", ignoring case, and
            // that is subscribed to balance enquiry. Otherwise both views are hidden and their
            // text is left as it was.
            var hasBalance = ViewModel?.CardBalance?.CardStatus?.EqualsCI("Active") == true
                             && ViewModel?.CardBalance?.IsSubscribedToBalanceEnquiry == true;
            _balanceTitleTextView.SetVisible(hasBalance);
            _balanceValueTextView.SetVisible(hasBalance);

            if (hasBalance)
            {
                var balanceText = SpannableHelpers.GetFormattedText(this, Resource.String.timeHeading, $"{LocalizationHelpers.GetString("CurrentBalance")}: ",
                                                                    Resource.Color.MoneyTransfer, 14, false);
                _balanceTitleTextView.SetTextFormatted(balanceText);

                var balanceAmount = ViewModel?.CardBalance?.BalanceAmount;
                // Formatted to 2 decimals with the "AED" currency label.
                var formatted = CardBalanceHelpers.GetFormattedMoneyTransferCardBalance(this, balanceAmount, 2, "AED");
                _balanceValueTextView.SetTextFormatted(formatted);
            }
        }

        private void UpdateCountry()
        {
            if (_receiveCountryFlagImageView is not null)
            {
                // The flag is looked up from the country's Code2. The receive suffix is a space
                // followed by the country's currency.
                _receiveCountryFlagImageView.SetImageResourceEx(this, ResourceHelpers.GetCountryFlagResourceId(this, ViewModel?.Country?.Code2));
            }
            _receiveAmountEditText?.SetSuffix(this, $" {ViewModel?.Country?.Currency}");
        }

        /// <summary>
        /// The first focus gain logs once, and the outline background marks the focused field. The
        /// send TextChanged handler is detached on every focus change and reattached only on gain,
        /// and the receive handler is detached then, so only the focused field drives the other.
        /// </summary>
        private void OnSendAmountEditTextFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus && !_isSendAmountEventLogged)
            {
                ViewModel?.LogSendAmountAsyncCommand?.ExecuteAsync(_sendAmountEditText?.Text).FireAndForgetSafeAsync();
                _isSendAmountEventLogged = true;
            }

            _sendAmountEditText?.SetBackgroundResource(e.HasFocus
                                                               ? Resource.Drawable.background_rectangle_c3_separator_outline
                                                               : Resource.Drawable.background_rectangle_c3_separator);
            _sendAmountEditText.TextChanged -= OnSendAmountTextChanged;

            if (e.HasFocus)
            {
                _receiveAmountEditText.TextChanged -= OnReceiveAmountTextChanged;
                _sendAmountEditText.TextChanged += OnSendAmountTextChanged;
            }
        }

        private void SetupSendAmountEditText()
        {
            if (_sendAmountEditText is null)
            {
                return;
            }

            // The send field starts at the 25 minimum and the receive field at 0. A smart default
            // or live rates can replace both later.
            _sendAmountEditText.SetText(CurrencyHelpers.GetFormattedAmountWithDecimals(MinimumSendAmount));
            _sendAmountEditText.SetBackgroundResource(Resource.Drawable.background_rectangle_c3_separator);
            _sendAmountEditText.SetSuffix(this, "AED");
            _sendAmountEditText.SetEnabled(true);
        }

        private void SetupReceiveAmountEditText()
        {
            if (_receiveAmountEditText is null)
            {
                return;
            }

            _receiveAmountEditText.SetText(CurrencyHelpers.GetFormattedAmountWithDecimals(0));
            _receiveAmountEditText?.SetBackgroundResource(Resource.Drawable.background_rectangle_c3_separator);
            _receiveAmountEditText.SetEnabled(true);
        }

        private void OnReceiveAmountEditTextFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus && !_isReceiveAmountEventLogged)
            {
                ViewModel?.LogReceiveAmountAsyncCommand?.ExecuteAsync(_receiveAmountEditText?.Text).FireAndForgetSafeAsync();
                _isReceiveAmountEventLogged = true;
            }

            _receiveAmountEditText?.SetBackgroundResource(e.HasFocus ? Resource.Drawable.background_rectangle_c3_separator_outline
                                                                     : Resource.Drawable.background_rectangle_c3_separator);
            _receiveAmountEditText.TextChanged -= OnReceiveAmountTextChanged;

            if (e.HasFocus)
            {
                _sendAmountEditText.TextChanged -= OnSendAmountTextChanged;
                _receiveAmountEditText.TextChanged += OnReceiveAmountTextChanged;
            }
        }

        /// <summary>
        /// Reverse of the send handler: send = receive / rate, for example 2245.67 / 22.4567 = 100.
        /// With no cached rate, send is 0, so the error shows. No live-rate timer is started from
        /// this side.
        /// </summary>
        private void OnReceiveAmountTextChanged(object sender, TextChangedEventArgs e)
        {
            if (_receiveAmountEditText is null)
            {
                return;
            }

            _receiveAmountEditText.TextChanged -= OnReceiveAmountTextChanged;
            _receiveAmountEditText.SetText(CurrencyHelpers.GetFormattedAmountWithDecimals(_receiveAmountEditText.Text));
            _receiveAmountEditText.SetSelection(_receiveAmountEditText.Text.Length);

            var receiveAmount = _receiveAmountEditText.GetAmount();
            var rate = ViewModel?.CachedRate ?? default;

            // A zero rate yields 0 instead of dividing by zero.
            var sendAmount = rate == default ? default : (receiveAmount / rate);

            _errorTextView.SetVisible(sendAmount < MinimumSendAmount);

            if (_receiveAmountEditText.HasFocus && _sendAmountEditText is not null)
            {
                _sendAmountEditText.TextChanged -= OnSendAmountTextChanged;
                _sendAmountEditText.SetText(Math.Round(sendAmount, 2).ToString());
                // The view model gets the unrounded send amount while the field shows it rounded
                // to 2 places.
                ViewModel?.UpdateSendAmountAsyncCommand?.ExecuteAsync(sendAmount).FireAndForgetSafeAsync();
                _sendAmountEditText.TextChanged += OnSendAmountTextChanged;
            }

            _receiveAmountEditText.TextChanged += OnReceiveAmountTextChanged;
        }

        private void SetupTransferBannerView()
        {
            _transferBannerTextView?.SetText(LocalizationHelpers.GetString("MoneyTransfer_TransferMoneyBanner_Text"));
        }

        /// <summary>
        /// Uses the beneficiary smart default only when it has an amount. A type of "Receive",
        /// ignoring case, treats the amount as receive-side; any other type treats it as send-side.
        /// </summary>
        private void UpdateDefaultAmounts(decimal fxRate)
        {
            var fromSmartDefault = NavigationServiceParameters.MoneyTransfer.BeneficiarySmartDefault;
            var smartDefaultAmount = fromSmartDefault?.Amount?.Amount;

            if (smartDefaultAmount == null)
            {
                return;
            }

            if (fromSmartDefault.Type.EqualsCI("Receive"))
            {
                UpdateDefaultReceiveAmountValue(smartDefaultAmount, fxRate);
            }
            else
            {
                UpdateDefaultSendAmountValue(smartDefaultAmount, fxRate);
            }
        }

        private void UpdateDefaultReceiveAmountValue(decimal? amount, decimal fxRate)
        {
            // Despite its name, this holds the send-side amount: receive amount / rate, for
            // example 2245.67 / 22.4567 = 100. With a zero rate it is 0, which shows the error.
            decimal? minReceiveAmount = fxRate != default ? amount / fxRate : default(decimal);

            _errorTextView.SetVisible(minReceiveAmount is null || minReceiveAmount < MinimumSendAmount);

            if (_receiveAmountEditText is not null)
            {
                _receiveAmountEditText.SetText(Math.Round(amount ?? default, 2).ToString());
                // When the receive field has focus, its attached handler reacts to the SetText
                // above by updating the send field and the view model, so this method stops here.
                if (_receiveAmountEditText.HasFocus)
                {
                    _receiveAmountEditText.SetSelection(_receiveAmountEditText.Text.Length);
                    return;
                }
            }

            ViewModel?.UpdateSendAmountAsyncCommand?.ExecuteAsync(minReceiveAmount ?? default).FireAndForgetSafeAsync();
            if (_sendAmountEditText is not null)
            {
                // The send handler is attached only while the send field has focus, so it is
                // detached around the write just in that case.
                if (_sendAmountEditText.HasFocus)
                {
                    _sendAmountEditText.TextChanged -= OnSendAmountTextChanged;
                }
                _sendAmountEditText.SetText(Math.Round(minReceiveAmount ?? default, 2).ToString());
                if (_sendAmountEditText.HasFocus)
                {
                    _sendAmountEditText.TextChanged += OnSendAmountTextChanged;
                }
            }
        }

        /// <summary>
        /// Mirror of UpdateDefaultReceiveAmountValue: the amount is used directly as the send
        /// amount, and receive = amount × rate.
        /// </summary>
        private void UpdateDefaultSendAmountValue(decimal? amount, decimal fxRate)
        {
            _errorTextView.SetVisible(amount is null || amount < MinimumSendAmount);

            if (_sendAmountEditText is not null)
            {
                _sendAmountEditText.SetText(Math.Round(amount ?? default, 2).ToString());
                // With focus on the send field, its own TextChanged handler reacts to the SetText
                // above by updating the receive field and the view model, so the method returns
                // here.
                if (_sendAmountEditText.HasFocus)
                {
                    _sendAmountEditText.SetSelection(_sendAmountEditText.Text.Length);
                    return;
                }
            }

            ViewModel?.UpdateSendAmountAsyncCommand?.ExecuteAsync(amount ?? default).FireAndForgetSafeAsync();
            if (_receiveAmountEditText is not null)
            {
                if (_receiveAmountEditText.HasFocus)
                {
                    _receiveAmountEditText.TextChanged -= OnReceiveAmountTextChanged;
                }
                // For example 100 × 22.4567 gives 2245.67; a zero rate gives 0.
                _receiveAmountEditText.SetText(Math.Round((amount * fxRate) ?? default, 2).ToString());
                if (_receiveAmountEditText.HasFocus)
                {
                    _receiveAmountEditText.TextChanged += OnReceiveAmountTextChanged;
                }
            }
        }

        private void OnHelpImageViewClicked(object sender, EventArgs e)
        {
            if (ViewModel is null)
            {
                return;
            }

            // The keyboard is hidden before navigating to the video help page for this screen's
            // key; nothing happens without a view model.
            KeyboardHelper.HideSoftKeyboard();
            ViewModel.NavigateToVideoHelpPageAsyncCommand.ExecuteAsync(SendMoneyScreenKey).FireAndForgetSafeAsync(ViewModel.ErrorHandler);
        }
    }
}
