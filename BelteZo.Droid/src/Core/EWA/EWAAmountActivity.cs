/*
 * Lets the user pick an advance amount between the minimum and maximum in
 * NavigationServiceParameters.EWA, using a seek bar and a text field that are kept in step.
 * SetupControls picks a starting amount halfway through the range, positions both controls, and
 * sends that amount to the view model. When one control changes, its handler updates the other
 * control. While it does so, it briefly detaches the other control's handler, so a programmatic
 * update does not loop back as if the user had made it. Each parsed change goes to
 * UpdateLoanAmountAsyncCommand. The seek bar counts steps of 10 up from the minimum.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.EWA;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Droid.Monitoring;
using BelteZo.Localization;
using BelteZo.Models;
using System;
using System.Linq;
using System.Text;
using Xamarin.Essentials;

namespace BelteZo.Droid.Core.EWA
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class EWAAmountActivity : ActivityBase<EWAAmountViewModel>
    {
        private TextView _titleTextView;
        private TextView _minAmountTextView;
        private TextView _maxAmountTextView;
        private EditTextEx _amountEditText;
        private TextView _errorTextView;
        private SeekBar _amountSeekBar;

        protected override int LayoutId => Resource.Layout.ewa_amount;

        protected override int NavigationColorResourceId => Resource.Color.cerulean;

        protected override int StatusBarColorResourceId => Resource.Color.cerulean;

        protected override void FindControls()
        {
            base.FindControls();

            _titleTextView = FindViewById<TextView>(Resource.Id.ewa_amount_title);
            _minAmountTextView = FindViewById<TextView>(Resource.Id.ewa_amount_min);
            _maxAmountTextView = FindViewById<TextView>(Resource.Id.ewa_amount_max);
            _amountEditText = FindViewById<EditTextEx>(Resource.Id.ewa_amount_input);
            _errorTextView = FindViewById<TextView>(Resource.Id.ewa_amount_error);
            _amountSeekBar = FindViewById<SeekBar>(Resource.Id.ewa_amount_seekbar);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Title
            int salaryDays = NavigationServiceParameters.EWA.EWAEarnedSalaryDays;
            _titleTextView.SetText(string.Format(LocalizationHelpers.GetString("EWA_Amount_Title"), salaryDays));

            // CTA
            ContinueButton.SetText(LocalizationHelpers.GetString("Next"));

            //Min, Max & InitialAmount
            int minAmount = NavigationServiceParameters.EWA.MinLoanAmount;
            int maxAmount = NavigationServiceParameters.EWA.MaxLoanAmount;
            // Integer division truncates an odd span. For example, min 100 and max 1005 gives 100
            // + 905 / 2 = 100 + 452 = 552.
            int initialAmount = minAmount + (maxAmount - minAmount) / 2;
            // When min equals max, the midpoint is already the only allowed value, so it is kept
            // unrounded.
            if (minAmount != maxAmount)
            {
                initialAmount = EWAHelpers.RoundAmount(initialAmount);
            }

            // The seek bar is sized before the text is written. Each setup writes its control with
            // that control's change handler detached, so placing them does not run the user-change
            // paths. The view model receives the starting amount once, below.
            SetupSeekbar(initialAmount);
            SetupInputAmount(initialAmount);
            SetupMinMaxTextViews();
            SetupErrorTextView();

            ViewModel?.UpdateLoanAmountAsyncCommand?.ExecuteAsync(initialAmount);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            if (_amountEditText != null)
            {
                _amountEditText.SubscribeToViewEvents();
                _amountEditText.TextChanged += OnInputLoanAmountChanged;
                _amountEditText.FocusChange += OnAmountInputFocusChanged;
            }

            if (_amountSeekBar != null)
            {
                _amountSeekBar.ProgressChanged += OnSeekbarLoanAmountChanged;
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            if (_amountEditText != null)
            {
                _amountEditText.UnsubscribeFromViewEvents();
                _amountEditText.TextChanged -= OnInputLoanAmountChanged;
                _amountEditText.FocusChange -= OnAmountInputFocusChanged;
            }

            if (_amountSeekBar != null)
            {
                _amountSeekBar.ProgressChanged -= OnSeekbarLoanAmountChanged;
            }

            base.UnsubscribeFromViewEvents();
        }

        private void OnSeekbarLoanAmountChanged(object sender, SeekBar.ProgressChangedEventArgs e)
        {
            // Dragging the bar dismisses the soft keyboard and clears any range error left by
            // typed text.
            KeyboardHelper.HideSoftKeyboard();
            if (_amountSeekBar == null) { return; }

            _errorTextView.SetVisible(false, false);

            int minAmount = NavigationServiceParameters.EWA.MinLoanAmount;
            // Progress counts steps of 10 above the minimum. With min 100, progress 45 becomes 100
            // + 450 = 550 before EWAHelpers.RoundAmount is applied.
            int amount = EWAHelpers.RoundAmount((_amountSeekBar.Progress * 10) + minAmount); //Current step is 10
            amount = EWAHelpers.RoundAmount(amount);

            // The text field is rewritten without re-entering OnInputLoanAmountChanged; see
            // UpdateAmountText.
            UpdateAmountText(amount);
            ViewModel?.UpdateLoanAmountAsyncCommand?.ExecuteAsync(amount);
        }

        /// <summary>
        /// Handles typed text. Text that does not parse as an int, such as an empty field, is
        /// ignored, so the seek bar, error label and view model keep their previous state.
        /// </summary>
        private void OnInputLoanAmountChanged(object sender, TextChangedEventArgs e)
        {
            if (_amountEditText == null || _amountSeekBar == null) { return; }

            if (int.TryParse(_amountEditText.Text, out int amount))
            {
                UpdateAmountEditTextBackground(amount, _amountEditText.IsFocused);

                // Detached while the bar is moved. Otherwise OnSeekbarLoanAmountChanged would
                // rewrite the field with a value rebuilt from the progress, overwriting what the
                // user typed.
                _amountSeekBar.ProgressChanged -= OnSeekbarLoanAmountChanged;

                int minAmount = NavigationServiceParameters.EWA.MinLoanAmount;
                int maxAmount = NavigationServiceParameters.EWA.MaxLoanAmount;

                // Out-of-range values show the error and pin the bar to the matching end. They are
                // still sent to the view model below.
                if (amount < minAmount)
                {
                    _errorTextView.SetVisible(true, false);
                    UpdateSeekbarProgress(0);
                }
                else if(amount > maxAmount)
                {
                    _errorTextView.SetVisible(true, false);
                    UpdateSeekbarProgress(_amountSeekBar.Max);
                }
                else
                {
                    _errorTextView.SetVisible(false, false);
                    // Integer division truncates to the step below. For example, typed 557 with
                    // min 100 gives progress 45.
                    UpdateSeekbarProgress((amount - minAmount) / 10);
                }

                _amountSeekBar.ProgressChanged += OnSeekbarLoanAmountChanged;
                ViewModel?.UpdateLoanAmountAsyncCommand?.ExecuteAsync(amount);
            }
        }

        private void OnAmountInputFocusChanged(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus)
            {
                // The tracking event is pushed only when the field gains focus; losing focus just
                // refreshes the background.
                AndroidEvvaDorEventTracker.EvvaDorApiInstance?.PushEvent("EWA_tapamount");
            }

            if (int.TryParse(_amountEditText?.Text, out int amount))
            {
                UpdateAmountEditTextBackground(amount, e.HasFocus);
            }
            else
            {
                // Unparsable text is passed as -1. This selects the error background whenever the
                // minimum is above -1.
                UpdateAmountEditTextBackground(-1, e.HasFocus);
            }
        }

        /// <summary>
        /// Chooses the field background. An out-of-range amount shows the error state whether
        /// focused or not; otherwise focus picks active over default.
        /// </summary>
        private void UpdateAmountEditTextBackground(int amount, bool hasFocus)
        {
            if (_amountEditText == null) { return; }

            int minAmount = NavigationServiceParameters.EWA.MinLoanAmount;
            int maxAmount = NavigationServiceParameters.EWA.MaxLoanAmount;

            int resId;
            if (amount < minAmount || amount > maxAmount)
            {
                resId = Resource.Drawable.input_editbox_state_error;
            }
            else if (hasFocus)
            {
                resId = Resource.Drawable.input_editbox_state_active;
            }
            else
            {
                resId = Resource.Drawable.input_editbox_state_default;
            }

            _amountEditText.SetBackgroundResource(resId);
        }

        private void SetupErrorTextView()
        {
            if (_errorTextView == null) { return; }

            int minAmount = NavigationServiceParameters.EWA.MinLoanAmount;
            int maxAmount = NavigationServiceParameters.EWA.MaxLoanAmount;
            // Fills the localized invalid-amount message with the min and max, then hides it until
            // a typed amount falls outside that range.
            _errorTextView.SetText(string.Format(LocalizationHelpers.GetError("SA_InvalidAmount", true), minAmount, maxAmount));
            _errorTextView.SetVisible(false, false);
        }

        private void UpdateSeekbarProgress(int progress)
        {
            // Clamps to 0..Max, so callers may pass step counts outside the bar's range. When
            // RunningAboveApi24 is true, the two-argument SetProgress animates the move; otherwise
            // Progress is set directly.
            progress = Math.Max(progress, 0);
            progress = Math.Min(progress, _amountSeekBar.Max);

            if (SdkVersionHelpers.RunningAboveApi24())
            {
                _amountSeekBar.SetProgress(progress, true);
            }
            else
            {
                _amountSeekBar.Progress = progress;
            }
        }

        private bool GetCanSelectAmount()
        {
            int minAmount = NavigationServiceParameters.EWA.MinLoanAmount;
            int maxAmount = NavigationServiceParameters.EWA.MaxLoanAmount;

            // True only when the range spans at least one 10-unit step. For example, with min 500
            // and max 505 it is false, which hides the seek bar and the min/max labels and
            // disables the text field.
            return (maxAmount - minAmount) >= 10;
        }

        private void UpdateAmountText(int amount)
        {
            if (_amountEditText == null) { return; }

            // Detached around the write so that setting Text does not re-enter
            // OnInputLoanAmountChanged and move the seek bar. The background is refreshed by hand
            // instead.
            _amountEditText.TextChanged -= OnInputLoanAmountChanged;
            _amountEditText.Text = amount.ToString();
            UpdateAmountEditTextBackground(amount, _amountEditText.IsFocused);
            _amountEditText.TextChanged += OnInputLoanAmountChanged;
        }

        private void SetupMinMaxTextViews()
        {
            if (_maxAmountTextView != null)
            {
                _maxAmountTextView.Gravity = Android.Views.GravityFlags.End;

                int maxAmount = NavigationServiceParameters.EWA.MaxLoanAmount;
                // Each label joins the amount, in bold at size 14, with the currency code on a new
                // line in the book font at size 10.
                var clMaxAmountString = SpannableHelpers.GetFormattedText(this, Resource.Font.CircularStd_Bold, maxAmount.ToString(), Resource.Color.mineShaft, 14);
                var aedString = Environment.NewLine + "AED";
                var clCurrencyString = SpannableHelpers.GetFormattedText(this, Resource.Font.CircularStd_Book, aedString, Resource.Color.mineShaft, 10);

                _maxAmountTextView.SetTextFormatted(SpannableHelpers.Concat(clMaxAmountString, clCurrencyString));
                _maxAmountTextView.SetVisible(GetCanSelectAmount(), false);
            }

            if (_minAmountTextView != null)
            {
                _minAmountTextView.Gravity = Android.Views.GravityFlags.Start;

                int minAmount = NavigationServiceParameters.EWA.MinLoanAmount;
                var clMinAmountString = SpannableHelpers.GetFormattedText(this, Resource.Font.CircularStd_Bold, minAmount.ToString(), Resource.Color.mineShaft, 14);
                var aedString = Environment.NewLine + "AED";
                var clCurrencyString = SpannableHelpers.GetFormattedText(this, Resource.Font.CircularStd_Book, aedString, Resource.Color.mineShaft, 10);

                _minAmountTextView.SetTextFormatted(SpannableHelpers.Concat(clMinAmountString, clCurrencyString));
                _minAmountTextView.SetVisible(GetCanSelectAmount(), false);
            }
        }

        private void SetupInputAmount(int amount)
        {
            if (_amountEditText == null) { return; }

            _amountEditText.SetEnabled(GetCanSelectAmount());
            var suffixTemplate = new NonEditableText()
            {
                TextColorResourceId = Resource.Color.silverChalice,
                TextSize = 18,
                FontResourceId = Resource.Font.CircularStd_Medium
            };

            _amountEditText.SetBackgroundResource(Resource.Drawable.input_editbox_state_default);
            _amountEditText.SetSuffix(this, "AED", suffixTemplate);
            int maxAmount = NavigationServiceParameters.EWA.MaxLoanAmount;
            // Max length is the digit count of the maximum, e.g. 4 for 1005. Larger values such as
            // 9999 can still be typed and are caught by the range error.
            _amountEditText.SetMaxLength(maxAmount.ToString().Length);

            UpdateAmountText(amount);
        }

        private void SetupSeekbar(int amount)
        {
            if (_amountSeekBar == null) { return; }

            _amountSeekBar.SetVisible(GetCanSelectAmount(), false);

            int minAmount = NavigationServiceParameters.EWA.MinLoanAmount;
            int maxAmount = NavigationServiceParameters.EWA.MaxLoanAmount;

            // One bar step per 10 units, rounded up so that a partial last step exists. For
            // example, min 100 and max 1005 gives 905 / 10 = 90, plus one for the remainder 5, so
            // Max is 91.
            _amountSeekBar.Max = (maxAmount - minAmount) / 10;
            if ((maxAmount - minAmount) % 10 != 0)
            {
                _amountSeekBar.Max++;
            }

            // Detached so that placing the initial progress does not run
            // OnSeekbarLoanAmountChanged.
            _amountSeekBar.ProgressChanged -= OnSeekbarLoanAmountChanged;
            UpdateSeekbarProgress((amount - minAmount) / 10);
            _amountSeekBar.ProgressChanged += OnSeekbarLoanAmountChanged;
        }
    }
}
