/*
 * Shows the three-digit security-code step of the number wizard. When the view model signals
 * EnableHelp, it reveals a help button and arms a timer that later shows a guided tooltip over
 * that button. SetupTooltip builds the tooltip, and ShowToolTip starts a System.Timers.Timer whose
 * interval comes from WaitTimeBeforeGW. On a tick while the tooltip is hidden, the timer shows it
 * and then stops and disposes itself. Input is capped at 3 by Setup and by a length filter that
 * exists only between subscribe and unsubscribe. On an error state the field is emptied so the
 * user can retype.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using AndroidX.AppCompat.Widget;
using Com.UXCam;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Controls.Tooltip;
using BelteZo.Droid.Controls.Tooltip.Helpers;
using BelteZo.Droid.Controls.Tooltip.Settings;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using Timer = System.Timers.Timer;

namespace BelteZo.Droid.Core.PinReveal
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, TaskAffinity = "com.AppUnblock")]
    public class CardSecurityCodeActivity : NumberWizardStepActivityBase<CardSecurityCodeViewModel>
    {
        private Android.Widget.TextView _titleTextView;
        private AppCompatImageView _cardImage;
        private ButtonWithSpinner _helpButton;
        private Tooltip _tooltip;
        /// <summary>
        /// Null until ShowToolTip runs, which is why the subscribe and unsubscribe hooks check it
        /// before touching Elapsed.
        /// </summary>
        private Timer _helpTooltipTimer;

        protected override int LayoutId => Resource.Layout.activity_card_security_code;

        /// <summary>
        /// Marked sensitive, unlike the card-number step.
        /// </summary>
        protected override bool IsSensitiveData => true;

        public CardSecurityCodeActivity()
        {

        }
        public CardSecurityCodeActivity(System.IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {

        }

        protected override int GetToolbarLayoutId()
        {
            switch (NavigationServiceParameters.WizardFlow)
            {
                case "SignUp":
                    return Resource.Layout.minimal_toolbar_with_close;
            }

            return base.GetToolbarLayoutId();
        }

        protected override void FindControls()
        {
            base.FindControls();
            _titleTextView = FindViewById<Android.Widget.TextView>(Resource.Id.securityCodeTitleTextView);
            _cardImage = FindViewById<AppCompatImageView>(Resource.Id.imageView);
            _helpButton = FindViewById<ButtonWithSpinner>(Resource.Id.btnHelp);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            UIHelpers.SetText(_titleTextView, LocalizationHelpers.GetString("Enter_Security_Code"));
            UIHelpers.SetText(_helpButton, LocalizationHelpers.GetString("CardSecurityCode_Help"));
            SetupEditText(3);
            UXCam.OccludeSensitiveView(EditText);
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            SetCardType();
            // Keyboard focus is taken here on each binding update, because SetupEditText in this
            // class only styles the field.
            EditText.FocusAndShowKeyboard();
        }

        protected override void SetHasError()
        {
            base.SetHasError();
            // After the base handling, a field flagged with an error has its text wiped and its
            // flag cleared, leaving an empty field for a new attempt.
            if (EditText?.HasError == true)
            {
                UIHelpers.ClearText(EditText);
                EditText.SetHasError(false);
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            // RemoveInputFilters drops this filter on unsubscribe, so it is added again on each
            // subscribe.
            UIHelpers.AddFilters(EditText, new Android.Text.InputFilterLengthFilter(3));
            UIHelpers.BindClick(_helpButton, HelpButtonClicked);
            // The timer exists only once EnableHelp has been handled; before that there is nothing
            // to attach to.
            if (_helpTooltipTimer != null)
            {
                _helpTooltipTimer.Elapsed += ToolTipTimerElapsed;
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            UIHelpers.RemoveInputFilters(EditText);
            UIHelpers.UnbindClick(_helpButton, HelpButtonClicked);
            if (_helpTooltipTimer != null)
            {
                _helpTooltipTimer.Elapsed -= ToolTipTimerElapsed;
            }
            base.UnsubscribeFromViewEvents();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            switch (propertyName)
            {
                // Any EnableHelp notification, whatever its new value, makes the button visible
                // and builds a new tooltip and timer.
                case nameof(CardSecurityCodeViewModel.EnableHelp):
                    SetupHelpButtonAndTooltip();
                    break;
            }
        }

        private void SetupHelpButtonAndTooltip()
        {
            UIHelpers.SetVisible(_helpButton, true);
            ShowToolTip();
        }

        private void SetupEditText(int numberLength)
        {
            if (EditText is null)
            {
                return;
            }

            EditText.TextSize = 32;
            EditText.Setup(numberLength, null, Resource.Font.font_bold, Resource.Color.secondary_blue_trans);
        }

        private void SetCardType()
        {
            int resImg;
            // PLATINUM maps to the same white artwork as the default case.
            switch (NavigationServiceParameters.CardPlasticType)
            {
                case CardPlasticType.BlackV1:
                    resImg = Resource.Drawable.card_black_code;
                    break;
                case CardPlasticType.WarningRed:
                    resImg = Resource.Drawable.card_debit_overlimited_code;
                    break;
                case CardPlasticType.PLATINUM:
                    resImg = Resource.Drawable.card_white_code;
                    break;
                default:
                    resImg = Resource.Drawable.card_white_code;
                    break;
            }

            ImageHelpers.SetImageResourceEx(_cardImage, this, resImg);
        }

        private void HelpButtonClicked(object sender, EventArgs e)
        {
            // Starts the view model's help command without awaiting it.
            ViewModel?.NeedHelpAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync();
        }

        private void SetupTooltip()
        {
            // Anchors the tooltip to the help button, with a black overlay that highlights it and
            // a dismiss setup. It is only built here; the timer shows it later.
            _tooltip = Tooltip.Make(this, new View[] { _helpButton }, LocalizationHelpers.GetString("CardSecurityCode_GW_Title"), "", 0)
                .WithCustomSettings(new TooltipSettings {TextColor = Color.White, Gravity = GravityFlags.Bottom})
                .WithOverlay(new OverlaySettings
                {
                    HighlightRadius = 8,
                    HighlightShape = HighlightShapes.RectangularRounded,
                    IsMatchParent = true,
                    Offset = 0.0f,
                    WindowBackgroundColor = Color.Black
                })
                .WithIndicator(new IndicatorSettings { Color = Color.Black, Type = IndicatorType.ArrowHeadPopup })
                .WithAnimation()
                .WithCloseButton()
                .WithDismiss(false, false, true)
                .Setup();
        }

        private void ShowToolTip()
        {
            SetupTooltip();
            _helpTooltipTimer = new Timer();
            // WaitTimeBeforeGW is taken as seconds, so 20 becomes an Interval of 20000 ms. 20 is
            // also the value used when no view-model value is available.
            int waitTime = ViewModel?.WaitTimeBeforeGW ?? 20;
            _helpTooltipTimer.Interval = waitTime * 1000;
            // The Elapsed handler is attached here as well, so a timer made after subscribing
            // still fires it.
            _helpTooltipTimer.Elapsed += ToolTipTimerElapsed;
            // Enabling starts the countdown, and the timer keeps raising Elapsed until it is
            // disabled.
            _helpTooltipTimer.Enabled = true;
        }

        private void ToolTipTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The comparison is true only for a non-null tooltip that is hidden. A null tooltip
            // does nothing, and an already visible one leaves the timer running.
            if (_tooltip?.IsShowing() == false)
            {
                _tooltip?.Show();
                if (_helpTooltipTimer != null)
                {
                    // After the tooltip is shown, the timer is stopped and released, so each timer
                    // shows it once.
                    _helpTooltipTimer.Enabled = false;
                    _helpTooltipTimer.Dispose();
                }
            }
        }
    }
}
