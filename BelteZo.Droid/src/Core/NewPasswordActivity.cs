/*
 * Runs the new-password step of a wizard: the user types a password into a field capped at 20
 * characters, and each change is pushed to the view model, whose validator list is shown in a
 * RecyclerView. The field starts in plain text, and a Show/Hide label switches it to asterisks and
 * back. Audio help stays hidden until the view model sets NewPasswordAudio. At that point the help
 * button and video button appear, two guided tooltips are built, and a timer later opens the
 * enter-password tooltip. When that tooltip's audio finishes, the video tooltip takes over.
 * Password, tooltips, audio and adapter are reset across the pause, stop, resume and cleanup
 * calls.
 */
using System;
using System.Timers;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Com.UXCam;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Controls.Tooltip;
using BelteZo.Droid.Controls.Tooltip.Helpers;
using BelteZo.Droid.Helpers;
using BelteZo.Droid.Core.SignUp;
using BelteZo.Droid.Core.SignUp.Validators;
using BelteZo.Localization;
using BelteZo.Models;
using Tooltip = BelteZo.Droid.Controls.Tooltip.Tooltip;
using Timer = System.Timers.Timer;

namespace BelteZo.Droid.Core
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class NewPasswordActivity : WizardStepActivityBase<NewPasswordViewModel>, IOnCloseListener
    {
        #region Fields

        private AutoFocusEditText _passwordEditText;
        private TextView _hintTextView;
        private TextView _showPasswordTextView;
        private AppCompatImageView _helpButton;
        private ButtonWithSpinner _forgotPasswordButton;
        private ButtonWithSpinner _viewPasswordVideoButton;
        private RecyclerView _validatorsCollectionRecyclerView;
        private int _passwordSelectionEnd;
        /// <summary>
        /// Created only in ShowToolTip, so it is still null while SubscribeToViewEvents runs unless
        /// audio data arrived earlier; ShowToolTip then hooks Elapsed itself.
        /// </summary>
        private Timer _enterPasswordToolTipTimer;
        private Tooltip _enterPasswordToolTip;
        private Tooltip _viewVideoToolTip;
        private ValidatorsCollectionAdapter _validatorsCollectionAdapter;

        #endregion

        #region Properties

        protected override int LayoutId => Resource.Layout.activity_new_password;

        #endregion

        #region Constructors

        public NewPasswordActivity()
        {
        }

        public NewPasswordActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion

        #region Methods

        protected override void FindControls()
        {
            base.FindControls();

            _passwordEditText = FindViewById<AutoFocusEditText>(Resource.Id.password_edit_text);
            _hintTextView = FindViewById<TextView>(Resource.Id.hint_text_view);
            _showPasswordTextView = FindViewById<TextView>(Resource.Id.show_password_text_view);
            _forgotPasswordButton = FindViewById<ButtonWithSpinner>(Resource.Id.forgot_password_button);
            _viewPasswordVideoButton = FindViewById<ButtonWithSpinner>(Resource.Id.view_password_video_button);
            _validatorsCollectionRecyclerView = FindViewById<RecyclerView>(Resource.Id.validators_collection_recycler_view);
        }

        protected override void FindToolbarControls()
        {
            base.FindToolbarControls();

            // The toolbar may be null, so the button can stay null; SetVisible is still called on
            // it right away.
            _helpButton = Toolbar?.FindViewById<AppCompatImageView>(Resource.Id.help_button);

            // Stays hidden until OnViewModelPropertyChanged sees non-null NewPasswordAudio,
            // because the tooltip it reopens needs that audio data.
            _helpButton.SetVisible(false, false);
        }

        private void OnHelpClick(object sender, EventArgs e)
        {
            // Does nothing while the tooltip is null, because null == false is false; that only
            // changes once ShowToolTip has built it. The tooltips are rebuilt before showing.
            if (_enterPasswordToolTip?.IsShowing() == false)
            {
                SetupToolTip();
                _enterPasswordToolTip?.Show();
                MonitoringHelpers.LogEvent("create_password_tooltip_opened_by_button");
            }
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // The adapter is created only here, but SetValidators and Cleanup use it later.
            if (_validatorsCollectionRecyclerView != null)
            {
                _validatorsCollectionAdapter = new ValidatorsCollectionAdapter(this);
                _validatorsCollectionRecyclerView.SetAdapter(_validatorsCollectionAdapter);
                _validatorsCollectionRecyclerView.SetLayoutManager(new LinearLayoutManager(this));
                _validatorsCollectionRecyclerView.AddItemDecoration(new ValidatorsDecorator());
            }

            if (_passwordEditText != null)
            {
                // Runs before the Show/Hide label text is set below, so the label is measured with
                // its layout text.
                SetPasswordEditTextPaddingRight();
                _passwordEditText.FocusAndShowKeyboard();
                // A text field with the password variation; the later null TransformationMethod
                // makes the text start visible.
                _passwordEditText.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
            }

            if (_viewPasswordVideoButton != null)
            {
                _viewPasswordVideoButton.SetText(LocalizationHelpers.GetString("HowToCreatePassword"));
                _viewPasswordVideoButton.SetLeftDrawable(Resource.Drawable.icon_navigation_arrow_forward_black_small);
                _viewPasswordVideoButton.SetVisible(false, false);
            }

            // Matches the "Hide" label: with no transformation the password is readable.
            // ShowPassword relies on this pairing to decide which way to toggle.
            _passwordEditText.TransformationMethod = null;
            _showPasswordTextView.SetText(LocalizationHelpers.GetString("Hide"));

            // Clears any stale password from both the field and the view model before the user
            // starts typing.
            CleanPassword();

            UpdateHint();

            _forgotPasswordButton.SetVisible(false, false);

            // Marks the password field as sensitive for UXCam session recordings.
            UXCam.OccludeSensitiveView(_passwordEditText);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            if (_passwordEditText != null)
            {
                // Limits input to 20 characters. UnsubscribeFromViewEvents removes the filters
                // again so they don't stack up across subscribe cycles.
                _passwordEditText.AddFilters(new IInputFilter[] { new InputFilterLengthFilter(20) });
                _passwordEditText.TextChanged += PasswordEditTextOnTextChanged;
            }

            if (_showPasswordTextView != null)
            {
                _showPasswordTextView.Click += OnShowPasswordTextViewClick;
            }
            // This only catches a timer that already exists. A timer created later is wired inside
            // ShowToolTip.
            if (_enterPasswordToolTipTimer != null)
            {
                _enterPasswordToolTipTimer.Elapsed += DoOnEnterPasswordToolTipTimerElapsed;
            }

            _helpButton.BindClick(OnHelpClick);
            _viewPasswordVideoButton.BindClick(OnViewPasswordVideoButtonClick);
        }

        private void ShowToolTip() 
        {
            // Needs ViewModel.NewPasswordAudio to be non-null; the only caller checks this first.
            SetupToolTip();
            _enterPasswordToolTipTimer = new Timer();
            // System.Timers.Timer reads Interval in milliseconds, so ToolTipInterval is the delay
            // before the tooltip opens on its own.
            _enterPasswordToolTipTimer.Interval = ViewModel.NewPasswordAudio.ToolTipInterval;
            _enterPasswordToolTipTimer.Elapsed += DoOnEnterPasswordToolTipTimerElapsed;
            // AutoReset is left at its default of true, so Elapsed repeats every interval until
            // the handler below disposes the timer.
            _enterPasswordToolTipTimer.Enabled = true;
        }

        /// <summary>
        /// Navigation runs fire-and-forget, and any exception goes to the view model's
        /// ErrorHandler.
        /// </summary>
        private void OnViewPasswordVideoButtonClick(object sender, EventArgs e) 
            => ViewModel?.NavigateToVideoHelpPageAsyncCommand?.ExecuteAsync(string.Empty)
               .FireAndForgetSafeAsync(ViewModel?.ErrorHandler);

        private void DoOnEnterPasswordToolTipTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Opens the tooltip only if it isn't already showing, then disposes the timer so it
            // stops repeating. If the help button already opened the tooltip, this tick does
            // nothing and the timer keeps running.
            if (_enterPasswordToolTip?.IsShowing() == false)
            {
                _enterPasswordToolTip?.Show();
                _enterPasswordToolTipTimer?.Dispose();
                MonitoringHelpers.LogEvent("create_password_tooltip_opened_by_timer");
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            base.UnsubscribeFromViewEvents();

            if (_passwordEditText != null)
            {
                _passwordEditText.RemoveInputFilters();
                _passwordEditText.TextChanged -= PasswordEditTextOnTextChanged;
            }

            if (_showPasswordTextView != null)
            {
                _showPasswordTextView.Click -= OnShowPasswordTextViewClick;
            }
            if (_enterPasswordToolTipTimer != null)
            {
                // This detaches only the current timer; ShowToolTip replaces the field each time
                // it runs.
                _enterPasswordToolTipTimer.Elapsed -= DoOnEnterPasswordToolTipTimerElapsed;
            }
            _helpButton.UnbindClick(OnHelpClick);
            _viewPasswordVideoButton.UnbindClick(OnViewPasswordVideoButtonClick);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(ViewModel.PasswordFormatValidatorViewModels):
                    SetValidators();
                    break;
                // Each non-null NewPasswordAudio value shows the hidden help controls and starts a
                // fresh tooltip timer.
                case nameof(ViewModel.NewPasswordAudio):
                    if (ViewModel.NewPasswordAudio != null)
                    {
                        _viewPasswordVideoButton.SetVisible(true, false);
                        _helpButton.SetVisible(true, false);
                        ShowToolTip();
                    }
                    break;
            }
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            // Rebinding clears any typed password and reloads the validators from the view model.
            CleanPassword();

            SetValidators();
        }

        protected override void OnPause()
        {
            // Pauses tooltip audio before the base pause so narration doesn't keep playing in the
            // background.
            PauseAudioPlayer();
            base.OnPause();
        }

        protected override void OnStop()
        {
            DismissTooltips();

            base.OnStop();
        }

        protected override void OnResume()
        {
            // Every resume pushes an empty password into the view model, so its validation state
            // starts from blank.
            ViewModel?.UpdatePasswordAsyncCommand?.ExecuteAsync(string.Empty)
                .FireAndForgetSafeAsync(ViewModel?.ErrorHandler);

            base.OnResume();
        }

        /// <summary>
        /// The switch matches WizardFlow exactly, so any other value, including a different letter
        /// case, falls back to the base toolbar.
        /// </summary>
        protected override int GetToolbarLayoutId() =>
            NavigationServiceParameters.WizardFlow switch
                {
                    "SignUp" => Resource.Layout.toolbar_signup,
                    "ForgotPassword" => Resource.Layout.toolbar_forgot_password,
                    _ => base.GetToolbarLayoutId()
                };

        protected override void Cleanup()
        {
            // Sensitive state goes first: the password is cleared and tooltips are closed. Then
            // the adapter is disposed and view references are dropped before base cleanup.
            CleanPassword();
            DismissTooltips();

            _validatorsCollectionAdapter?.Dispose();
            _validatorsCollectionAdapter = null;
            _validatorsCollectionRecyclerView = null;

            _passwordEditText = null;
            _showPasswordTextView = null;

            base.Cleanup();
        }

        /// <summary>
        /// Chains the two tooltips. When enter-password narration ends, that tooltip closes and the
        /// video tooltip opens, unless the video tooltip is already showing. The dismiss is posted
        /// to the UI thread; Show runs on the thread that raised the event.
        /// </summary>
        private void OnEnterPasswordTooltipAudioFinished(object sender, EventArgs e) 
        {
            if (_viewVideoToolTip?.IsShowing() == false)
            {
                RunOnUiThread(() => _enterPasswordToolTip?.Dismiss());
                _viewVideoToolTip?.Show();
            }
        }

        private void SetupToolTip() 
        {
            // Both tooltips are rebuilt on every call and report closing through OnClose. The
            // first one highlights the field and the validator list together.
            _enterPasswordToolTip = Tooltip.Make(this, new View[] { _passwordEditText, _validatorsCollectionRecyclerView }, "Enter password", "Set password with these rules")
            .WithAudio(ViewModel.NewPasswordAudio.EnterPasswordAudioUrl)
            .WithCustomSettings(new Controls.Tooltip.Settings.TooltipSettings() { TextColor = Color.White, Gravity = GravityFlags.Top })
            .WithOverlay(new Controls.Tooltip.Settings.OverlaySettings()
            {
                HighlightRadius = 2,
                HighlightShape = HighlightShapes.RectangularRounded,
                IsMatchParent = true,
                Offset = 100,
                WindowBackgroundColor = Color.Black
            })
            .WithIndicator(new Controls.Tooltip.Settings.IndicatorSettings()
            {
                Color = Color.Black,
                Type = IndicatorType.ArrowHeadPopup
            })
            .WithAnimation()
            .WithCloseButton(true)
            .WithDismiss(false, false, false)
            .WithExternalCloseListener(this).Setup();

            // The handler goes on the new tooltip instance, so each rebuild wires the chain to the
            // video tooltip again.
            _enterPasswordToolTip.OnAudioFinished += OnEnterPasswordTooltipAudioFinished;

            _viewVideoToolTip = Tooltip.Make(this, new View[] { _viewPasswordVideoButton }, "Watch a video", "Click here to watch a video in Hindi & English")
            .WithAudio(ViewModel.NewPasswordAudio.HelpVideoAudioUrl)
            .WithCustomSettings(new Controls.Tooltip.Settings.TooltipSettings() { TextColor = Color.White, Gravity = GravityFlags.Top })
            .WithOverlay(new Controls.Tooltip.Settings.OverlaySettings()
            {
                HighlightRadius = 2,
                HighlightShape = HighlightShapes.RectangularRounded,
                IsMatchParent = true,
                Offset = 2,
                WindowBackgroundColor = Color.Black
            })
            .WithIndicator(new Controls.Tooltip.Settings.IndicatorSettings()
            {
                Color = Color.Black,
                Type = IndicatorType.ArrowHeadPopup
            })
            .WithAnimation()
            .WithCloseButton(true)
            .WithDismiss(true, true, true)
            .WithExternalCloseListener(this).Setup();
        }

        /// <summary>
        /// Each edit sends the whole current text, not a delta, so the view model always validates
        /// the full password.
        /// </summary>
        private void PasswordEditTextOnTextChanged(object sender, TextChangedEventArgs e)
            => ViewModel?.UpdatePasswordAsyncCommand?.ExecuteAsync(_passwordEditText?.Text)
               .FireAndForgetSafeAsync(ViewModel?.ErrorHandler);

        private void CleanPassword()
        {
            ViewModel?.UpdatePasswordAsyncCommand?.ExecuteAsync(string.Empty)
                .FireAndForgetSafeAsync(ViewModel?.ErrorHandler);

            // The view model is reset first, then the field is cleared.
            _passwordEditText.ClearText();
        }

        private void SetValidators()
        {
            // Passes the list straight through, even when the ViewModel or its list is null.
            _validatorsCollectionAdapter.SetValidators(ViewModel?.PasswordFormatValidatorViewModels);
        }

        private void SetPasswordEditTextPaddingRight()
        {
            if (_showPasswordTextView == null ||
                _passwordEditText == null)
            {
                return;
            }

            // MeasureSpec 0 means unspecified with no size, so the label is measured at its
            // natural width.
            _showPasswordTextView.Measure(0, 0);

            var width = _showPasswordTextView.MeasuredWidth;
            if (width > 0)
            {
                // Makes room for the label on top of the existing padding, plus 10 px. For
                // example, right padding 16 and label width 60 give 86.
                var paddingRight = _passwordEditText.PaddingRight + width + 10;
                _passwordEditText.SetPadding(_passwordEditText.PaddingLeft, _passwordEditText.PaddingTop, paddingRight,
                    _passwordEditText.PaddingBottom);
            }
        }

        private void OnShowPasswordTextViewClick(object sender, EventArgs e)
        {
            ShowPassword();
        }

        private void ShowPassword()
        {
            if (_passwordEditText == null)
            {
                return;
            }

            // Swapping TransformationMethod resets the text, so the cursor position is saved here
            // and restored afterwards.
            _passwordSelectionEnd = _passwordEditText.SelectionEnd;

            // A null method means the text is shown, so this masks it with asterisks and offers
            // "Show"; the else branch does the reverse.
            if (_passwordEditText.TransformationMethod == null)
            {
                _passwordEditText.TransformationMethod = new AsteriskPasswordTransformationMethod();
                _showPasswordTextView.SetText(LocalizationHelpers.GetString("Show"));
            }
            else
            {
                _passwordEditText.TransformationMethod = null;
                _showPasswordTextView.SetText(LocalizationHelpers.GetString("Hide"));
            }

            _passwordEditText.SetSelection(_passwordSelectionEnd);
        }

        private void UpdateHint()
        {
            _hintTextView?.ClearText();

            // Only the sign-up flow gets a hint; every other flow leaves the hint view empty.
            if (NavigationServiceParameters.WizardFlow.EqualsCI("SignUp"))
            {
                _hintTextView?.SetText(LocalizationHelpers.GetString("CreateAccount_Password_Hint"));
            }
        }

        private void PauseAudioPlayer()
        {
            // Either tooltip may not exist yet, since both are built only after audio data
            // arrives.
            _viewVideoToolTip?.GetAudioPlayer().Pause();
            _enterPasswordToolTip?.GetAudioPlayer().Pause();
        }

        private void DismissTooltips()
        {
            _viewVideoToolTip?.Dismiss();
            _enterPasswordToolTip?.Dismiss();
        }

        public void OnClose(Tooltip tooltip) => MonitoringHelpers.LogEvent("create_password_tooltip_closed");

        #endregion
    }
}
