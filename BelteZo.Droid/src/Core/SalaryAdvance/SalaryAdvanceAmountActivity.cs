/*
 * Lets the user choose a salary advance amount between the minimum and maximum from the navigation
 * parameters, using a seek bar and a numeric text field that stay in sync. The seek bar moves in
 * steps of 10 above the minimum. Each change in either control updates the other and passes the
 * amount to the view model's UpdateLoanAmountAsyncCommand. The view model's Fee change is then
 * shown back as fee text. Each handler detaches the other control's listener while writing to it,
 * so the two controls never feed changes back into each other. Setup picks a midpoint default
 * before any user input.
 */
using Android.App;
using Android.Content.PM;
using Android.Text;
using Android.Views;
using Android.Widget;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.SalaryAdvance;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Droid.Monitoring;
using BelteZo.Localization;
using BelteZo.Models;
using System;

namespace BelteZo.Droid.Core.SalaryAdvance
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SalaryAdvanceAmountActivity : ActivityBase<SalaryAdvanceAmountViewModel>
    {
        private TextView _titleTextView;
        private TextView _minAmountTextView;
        private TextView _maxAmountTextView;
        private EditTextEx _amountEditText;
        private TextView _errorTextView;
        private TextView _feeTextView;
        private SeekBar _amountSeekBar;

        protected override int LayoutId => Resource.Layout.salari_advance_amount_activity;

        protected override int NavigationColorResourceId => Resource.Color.sa_activity_color_primary;

        protected override int StatusBarColorResourceId => Resource.Color.sa_activity_color_primary;

        #region Base overrides

        /// <summary>
        /// Several later methods check these fields for null before using them.
        /// </summary>
        protected override void FindControls()
        {
            base.FindControls();

            _titleTextView = FindViewById<TextView>(Resource.Id.sa_stepTitleTextView);
            _minAmountTextView = FindViewById<TextView>(Resource.Id.sa_minAmountTextView);
            _maxAmountTextView = FindViewById<TextView>(Resource.Id.sa_maxAmountTextView);
            _amountEditText = FindViewById<EditTextEx>(Resource.Id.sa_amountEditText);
            _errorTextView = FindViewById<TextView>(Resource.Id.sa_errorTextView);
            _amountSeekBar = FindViewById<SeekBar>(Resource.Id.sa_amountSeekBar);
            _feeTextView = FindViewById<TextView>(Resource.Id.sa_feeTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            UIHelpers.SetText(ContinueButton, LocalizationHelpers.GetString("Next"));

            var minLoanAmount = NavigationServiceParameters.SalaryAdvance.MinLoanAmount;
            var maxLoanAmount = NavigationServiceParameters.SalaryAdvance.MaxLoanAmount;
            // Integer midpoint of the range, e.g. min 100 and max 1000 give 100 + 900 / 2 = 550;
            // with an odd span the half is truncated.
            var defaultAmount = minLoanAmount + (maxLoanAmount - minLoanAmount) / 2;

            // Rounding is skipped when the range is a single value, so the default then equals
            // exactly that value.
            if (minLoanAmount != maxLoanAmount)
            {
                defaultAmount = SalaryAdvanceHelpers.RoundAmount(defaultAmount);
            }

            // The localized title is a format string that receives the maximum amount.
            UIHelpers.SetText(_titleTextView, string.Format(LocalizationHelpers.GetString("SalaryAdvance_EnterAmount_Title"), maxLoanAmount));

            // The seek bar is set up first so its Max exists before any progress is placed. The
            // default then reaches the view model through the same command the change handlers
            // use.
            SetupSeekbar(defaultAmount);
            SetupInputAmount(defaultAmount);
            SetupMinMaxTextViews();
            SetupErrorTextView();

            ViewModel?.UpdateLoanAmountAsyncCommand?.ExecuteAsync(defaultAmount);
        }

        /// <summary>
        /// Only Fee is handled here; the fee text is rebuilt each time the view model raises that
        /// change.
        /// </summary>
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            if (propertyName == nameof(SalaryAdvanceAmountViewModel.Fee))
            {
                SetFeeText(ViewModel.Fee);
            }
        }

        /// <summary>
        /// Pairs with UnsubscribeFromViewEvents, which detaches the same handlers before calling
        /// the base.
        /// </summary>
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

        /// <summary>
        /// Builds two spans with the same font, colour and size. The first is the label from
        /// SA_fee_text; the second is " : AED " plus the fee converted to decimal and formatted
        /// with two decimals.
        /// </summary>
        private void SetFeeText(double value)
        {
            var adminFeeText = SpannableHelpers.GetFormattedText(this, Resource.Font.CorisandeRegularFull_iOS, LocalizationHelpers.GetString("SA_fee_text"), Resource.Color.black_varient_80, 12);
            
            var formattedValue = CurrencyHelpers.GetFormattedAmountWithDecimals(Convert.ToDecimal(value), 2);
            var adminFeeValueText = SpannableHelpers.GetFormattedText(this, Resource.Font.CorisandeRegularFull_iOS, $" : AED {formattedValue}", Resource.Color.black_varient_80, 12);
            _feeTextView.SetTextFormatted(SpannableHelpers.Concat(adminFeeText, adminFeeValueText));
            _feeTextView?.SetBackgroundResource(Resource.Drawable.sa_ic_highland_gray_rounded_8);
        }

        /// <summary>
        /// Maps a seek bar position to an amount as position times 10 plus the minimum, e.g.
        /// position 45 with minimum 100 gives 550 before RoundAmount. Every move hides the keyboard
        /// and the error text.
        /// </summary>
        private void OnSeekbarLoanAmountChanged(object sender, SeekBar.ProgressChangedEventArgs e)
        {
            KeyboardHelper.HideSoftKeyboard();

            if (_amountSeekBar == null)
            {
                return;
            }

            _errorTextView.SetVisible(false);

            var minLoanAmount = NavigationServiceParameters.SalaryAdvance.MinLoanAmount;

            var amount = SalaryAdvanceHelpers.RoundAmount(_amountSeekBar.Progress * 10 + minLoanAmount);
            amount = SalaryAdvanceHelpers.RoundAmount(amount);

            // UpdateAmountText writes with the text listener detached, so this never re-enters
            // OnInputLoanAmountChanged.
            UpdateAmountText(amount);
            ViewModel?.UpdateLoanAmountAsyncCommand?.ExecuteAsync(amount);
        }

        /// <summary>
        /// Runs on each text edit. Text that does not parse as an int, such as an empty field,
        /// changes nothing: no error, no seek bar move and no view model call.
        /// </summary>
        private void OnInputLoanAmountChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            if (_amountEditText == null || _amountSeekBar == null)
            {
                return;
            }

            var isValidInt = int.TryParse(_amountEditText.Text, out int amount);

            if (isValidInt)
            {
                UpdateAmountEditTextBackground(amount, _amountEditText.IsFocused);

                // Detached while the position is set; otherwise the seek bar handler would rewrite
                // the typed text with its rounded amount and hide the error.
                _amountSeekBar.ProgressChanged -= OnSeekbarLoanAmountChanged;

                var minLoanAmount = NavigationServiceParameters.SalaryAdvance.MinLoanAmount;
                var maxLoanAmount = NavigationServiceParameters.SalaryAdvance.MaxLoanAmount;

                // Out-of-range input shows the error and pins the seek bar to the nearer end. In
                // range, the position is (amount - min) / 10 truncated, e.g. 557 with minimum 100
                // gives 45.
                if (amount < minLoanAmount)
                {
                    _errorTextView.SetVisible(true);
                    UpdateSeekbarProgress(0);
                }
                else if (amount > maxLoanAmount)
                {
                    _errorTextView.SetVisible(true);
                    UpdateSeekbarProgress(_amountSeekBar.Max);
                }
                else
                {
                    _errorTextView.SetVisible(false);
                    UpdateSeekbarProgress((amount - minLoanAmount) / 10);
                }

                _amountSeekBar.ProgressChanged += OnSeekbarLoanAmountChanged;

                // The typed amount reaches the view model even when it lies outside the range.
                ViewModel?.UpdateLoanAmountAsyncCommand?.ExecuteAsync(amount);
            }
        }

        /// <summary>
        /// Logs SA_tapamount when the field gains focus, then restyles it. Unparsable text is
        /// passed as -1, which falls into the red-stroke branch whenever the minimum is zero or
        /// more.
        /// </summary>
        private void OnAmountInputFocusChanged(object sender, View.FocusChangeEventArgs e)
        {
            if (e.HasFocus)
            {
                AndroidEvvaDorEventTracker.EvvaDorApiInstance?.PushEvent("SA_tapamount");
            }

            var isValidInt = int.TryParse(_amountEditText?.Text, out int amount);

            if (isValidInt)
            {
                UpdateAmountEditTextBackground(amount, e.HasFocus);
            }
            else
            {
                UpdateAmountEditTextBackground(-1, e.HasFocus);
            }
        }

        /// <summary>
        /// Out of range takes precedence over focus; e.g. a focused field above the maximum still
        /// gets the red stroke. In range, focus picks the stroked white style and no focus the
        /// plain gray one.
        /// </summary>
        private void UpdateAmountEditTextBackground(int amount, bool hasFocus)
        {
            if (_amountEditText == null)
            {
                return;
            }

            var minLoanAmount = NavigationServiceParameters.SalaryAdvance.MinLoanAmount;
            var maxLoanAmount = NavigationServiceParameters.SalaryAdvance.MaxLoanAmount;

            int background;

            if (amount < minLoanAmount || amount > maxLoanAmount)
            {
                background = Resource.Drawable.sa_ic_amount_background_white_with_red_stroke_rounded;
            }
            else if (hasFocus)
            {
                background = Resource.Drawable.sa_ic_white_rounded_with_highland_gray_stroke_8;
            }
            else
            {
                background = Resource.Drawable.sa_ic_highland_gray_rounded_8;
            }

            _amountEditText.SetBackgroundResource(background);
        }

        private void SetupErrorTextView()
        {
            if (_errorTextView == null)
            {
                return;
            }

            var minLoanAmount = NavigationServiceParameters.SalaryAdvance.MinLoanAmount;
            var maxLoanAmount = NavigationServiceParameters.SalaryAdvance.MaxLoanAmount;

            UIHelpers.SetText(_errorTextView, string.Format(LocalizationHelpers.GetError("SA_InvalidAmount", true), minLoanAmount, maxLoanAmount));
            _errorTextView.SetVisible(false);
        }

        /// <summary>
        /// Clamps to 0..Max, then animates the move through SetProgress on newer API levels or sets
        /// Progress directly on older ones.
        /// </summary>
        private void UpdateSeekbarProgress(int progress)
        {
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

        /// <summary>
        /// True when the range spans at least one step of 10. For example, min 500 and max 505 give
        /// false, which hides the seek bar and the min/max labels and disables the text field.
        /// </summary>
        private bool GetCanSelectAmount()
        {
            var minLoanAmount = NavigationServiceParameters.SalaryAdvance.MinLoanAmount;
            var maxLoanAmount = NavigationServiceParameters.SalaryAdvance.MaxLoanAmount;

            return (maxLoanAmount - minLoanAmount >= 10);
        }

        /// <summary>
        /// Detaching the listener keeps programmatic text from triggering parsing, a seek bar move
        /// or another view model call. The background is still refreshed for the new value.
        /// </summary>
        private void UpdateAmountText(int amount)
        {
            if (_amountEditText == null)
            {
                return;
            }

            _amountEditText.TextChanged -= OnInputLoanAmountChanged;

            _amountEditText.Text = amount.ToString();
            UpdateAmountEditTextBackground(amount, _amountEditText.IsFocused);

            _amountEditText.TextChanged += OnInputLoanAmountChanged;
        }

        /// <summary>
        /// Each label shows its amount in bold at size 14, with "AED" at size 10 on the next line.
        /// The max label is aligned to the end and the min label to the start.
        /// </summary>
        private void SetupMinMaxTextViews()
        {
            if (_maxAmountTextView != null)
            {
                _maxAmountTextView.Gravity = GravityFlags.End;

                var maxLoanAmount = NavigationServiceParameters.SalaryAdvance.MaxLoanAmount;
                var firstString = SpannableHelpers.GetFormattedText(this, Resource.Font.CorisandeBoldFull_iOS, maxLoanAmount.ToString(), Resource.Color.white, 14);

                var secondString = System.Environment.NewLine + "AED";
                var secondFormattedString = SpannableHelpers.GetFormattedText(this, Resource.Font.CorisandeBoldFull_iOS, secondString, Resource.Color.white, 10);

                _maxAmountTextView.SetTextFormatted(SpannableHelpers.Concat(firstString, secondFormattedString));

                _maxAmountTextView.SetVisible(GetCanSelectAmount());
            }

            if (_minAmountTextView != null)
            {
                _minAmountTextView.Gravity = GravityFlags.Start;

                var minLoanAmount = NavigationServiceParameters.SalaryAdvance.MinLoanAmount;
                var firstString = SpannableHelpers.GetFormattedText(this, Resource.Font.CorisandeBoldFull_iOS, minLoanAmount.ToString(), Resource.Color.white, 14);

                var secondString = System.Environment.NewLine + "AED";
                var secondFormattedString = SpannableHelpers.GetFormattedText(this, Resource.Font.CorisandeBoldFull_iOS, secondString, Resource.Color.white, 10);

                _minAmountTextView.SetTextFormatted(SpannableHelpers.Concat(firstString, secondFormattedString));

                _minAmountTextView.SetVisible(GetCanSelectAmount());
            }
        }

        private void SetupInputAmount(int amount)
        {
            if (_amountEditText == null)
            {
                return;
            }

            // The field is disabled when the range is narrower than one seek bar step.
            _amountEditText.SetEnabled(GetCanSelectAmount());

            var nonEditableText = new NonEditableText()
            {
                TextColorResourceId = Resource.Color.sa_amount_control_suffix_color,
                TextSize = 18,
                FontResourceId = Resource.Font.CorisandeRegularFull_iOS,
            };

            _amountEditText.SetBackgroundResource(Resource.Drawable.sa_ic_highland_gray_rounded_8);
            _amountEditText.SetSuffix(this, "AED", nonEditableText);

            var maxLoanAmount = NavigationServiceParameters.SalaryAdvance.MaxLoanAmount;
            // Input length is capped at the digit count of the maximum, e.g. 4 for 1000; values
            // like 1500 still fit and are handled as out of range.
            _amountEditText.SetMaxLength(maxLoanAmount.ToString().Length);

            UpdateAmountText(amount);
        }

        private void SetupSeekbar(int amount)
        {
            if (_amountSeekBar == null)
            {
                return;
            }

            _amountSeekBar.SetVisible(GetCanSelectAmount());

            var minLoanAmount = NavigationServiceParameters.SalaryAdvance.MinLoanAmount;
            var maxLoanAmount = NavigationServiceParameters.SalaryAdvance.MaxLoanAmount;

            // Max counts steps of 10 and rounds a partial step up, e.g. min 100 and max 1005 give
            // 905 / 10 = 90, plus 1 = 91.
            _amountSeekBar.Max = (maxLoanAmount - minLoanAmount) / 10;
            if ((maxLoanAmount - minLoanAmount) % 10 != 0)
            {
                _amountSeekBar.Max++;
            }

            // Detached while placing the default; otherwise the handler would hide the keyboard,
            // rewrite the text and call the view model a second time.
            _amountSeekBar.ProgressChanged -= OnSeekbarLoanAmountChanged;
            UpdateSeekbarProgress((amount - minLoanAmount) / 10);
            _amountSeekBar.ProgressChanged += OnSeekbarLoanAmountChanged;
        }

        #endregion
    }
}
