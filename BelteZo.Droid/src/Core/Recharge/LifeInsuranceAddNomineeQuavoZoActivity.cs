/*
 * Runs the screen where the user enters a life-insurance nominee: a mandatory name, an optional
 * mobile number with a selectable country dialling code, and a mandatory relationship chosen
 * through a separate picker. It overrides the ActivityBase hooks. FindControls and
 * FindToolbarControls cache views, SetupControls configures hints and mandatory flags, and
 * SubscribeToViewEvents and UnsubscribeFromViewEvents add and remove handlers as matched pairs.
 * Typed text is forwarded to view-model update commands. Clicks start async view-model commands
 * fire-and-forget, with failures routed to ViewModel.ErrorHandler. UpdateBindings refills the
 * fields from the shared NavigationServiceParameters.QuavoZo state, and OnViewModelPropertyChanged
 * refreshes the country flag and prefix, the phone length limit and the Submit button. The toolbar
 * shows either an exit toolbar with Skip or a help toolbar, depending on the wizard flow and the
 * landing-page flag.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.QuavoZo;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;

namespace BelteZo.Droid.Core.Recharge
{
    /// <summary>
    /// Registers the class as an Android activity whose orientation is locked to portrait.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class LifeInsuranceAddNomineeQuavoZoActivity : ActivityBase<LifeInsuranceAddNomineeQuavoZoViewModel>
    {
        /// <summary>
        /// Form views cached by FindControls. FindViewById returns null when the layout lacks the
        /// id, which is why most uses check for null first.
        /// </summary>
        TextInputLayoutEx _nomineeNameEditText;
        TextInputLayoutEx _nomineeMobileNumberEditText;
        LinearLayout _changeCountryLinearLayout;
        TextView _changeCountryPrefixTextView;
        AppCompatImageView _changeCountryImageView;
        TextView _errorMessageTextView;
        TextView _lifeInsuranceAddNomineeTitleTextView;
        TextView _nomineeMobileNumberTitleTextView;
        TextInputLayoutEx _relationshipEditText;
        /// <summary>
        /// Toolbar views are found by id in whichever toolbar layout GetToolbarLayoutId chose. Any
        /// of them can be null, so every use checks first.
        /// </summary>
        TextView _skipTextView;
        protected override int LayoutId => Resource.Layout.activity_add_nominee_quavozo;
        protected override int StatusBarColorResourceId => Resource.Color.sun_yellow;
        TextView _helpTextView;
        AppCompatImageView _helpImageView;
        /// <summary>
        /// Tapping this view opens the relationship picker; the chosen relationship name is shown
        /// in _relationshipEditText.
        /// </summary>
        View _relationshipPickerView;

        public LifeInsuranceAddNomineeQuavoZoActivity():base()
        {
        }

        /// <summary>
        /// This constructor is used by the Xamarin.Android runtime when it wraps an existing Java
        /// instance of the activity.
        /// </summary>
        public LifeInsuranceAddNomineeQuavoZoActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        protected override void FindControls()
        {
            base.FindControls();
            _nomineeNameEditText = FindViewById<TextInputLayoutEx>(Resource.Id.nomineeNameEditText);
            _nomineeMobileNumberEditText = FindViewById<TextInputLayoutEx>(Resource.Id.nomineeMobileNumberEditText);
            _changeCountryLinearLayout = FindViewById<LinearLayout>(Resource.Id.changeCountryLinearLayout);
            _changeCountryPrefixTextView = FindViewById<TextView>(Resource.Id.changeCountryPrefixTextView);
            _changeCountryImageView = FindViewById<AppCompatImageView>(Resource.Id.changeCountryImageView);
            _errorMessageTextView = FindViewById<TextView>(Resource.Id.errorMessageTextView);
            _lifeInsuranceAddNomineeTitleTextView = FindViewById<TextView>(Resource.Id.lifeInsuranceAddNomineeTitleTextView);
            _relationshipEditText = FindViewById<TextInputLayoutEx>(Resource.Id.relationshipEditText);
            _relationshipPickerView = FindViewById<View>(Resource.Id.relationshipPickerView);
            _nomineeMobileNumberTitleTextView=FindViewById<TextView>(Resource.Id.nomineeMobileNumberTitleTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            SetupNameEditTextWithFloatingHint();
            SetupPhoneNumberEditTextWithFloatingHint();
            SetupRelationshipEditTextWithFloatingHint();
            UIHelpers.SetText(ContinueButton, LocalizationHelpers.GetString("Submit"));
            UIHelpers.SetText(_lifeInsuranceAddNomineeTitleTextView, LocalizationHelpers.GetString("QuavoZo_WhoDYWTNominate_Title"));
            UIHelpers.SetText(_nomineeMobileNumberTitleTextView, LocalizationHelpers.GetString("QuavoZo_Nominee_Mobile_Number_Title"));

            UIHelpers.SetEnabled(_changeCountryLinearLayout, true);
            UIHelpers.SetVisible(_changeCountryLinearLayout, true);
        }

        /// <summary>
        /// The condition here must stay identical to the one in SetupToolbarControls, otherwise the
        /// Skip setup would run against the help toolbar or the reverse.
        /// </summary>
        protected override int GetToolbarLayoutId()
        {
            if (NavigationServiceParameters.WizardFlow == "GenericVideoScreenQuavoZo" && 
                !NavigationServiceParameters.QuavoZo.isUserNavigatingFromLandingPage)
            {
                return (Resource.Layout.custom_toolbar_white_exit_quavozo);
            }
            else
            {
                return (Resource.Layout.custom_toolbar_yellow_get_help_quavozo);
            }
        }

        protected override void FindToolbarControls()
        {
            base.FindToolbarControls();

            // The null-conditional guards against the base not having created a toolbar; in that
            // case all three views stay null.
            _skipTextView = Toolbar?.FindViewById<TextView>(Resource.Id.skipTextView);
            _helpTextView = Toolbar?.FindViewById<TextView>(Resource.Id.helpTextView);
            _helpImageView = Toolbar?.FindViewById<AppCompatImageView>(Resource.Id.faqImageView);

            return;
        }

        protected override void SetupToolbarControls()
        {
            base.SetupToolbarControls();

            // Exit-toolbar case: configure Skip only, then leave before the help text and icon are
            // touched.
            if (NavigationServiceParameters.WizardFlow == "GenericVideoScreenQuavoZo"&& 
                !NavigationServiceParameters.QuavoZo.isUserNavigatingFromLandingPage)
            {
                if (_skipTextView!=null)
                {
                    // The OR keeps the existing paint flags and adds underlining, so the Skip
                    // label reads like a link.
                    _skipTextView.PaintFlags|= Android.Graphics.PaintFlags.UnderlineText;

                }
                UIHelpers.SetText(_skipTextView, LocalizationHelpers.GetString("CreateAccount_Email_Skip"));
                return;
            }
            // Help-toolbar case: set the label and question-mark icon when those views exist.
            if (_helpTextView!=null)
            {
                UIHelpers.SetText(_helpTextView, LocalizationHelpers.GetString("Profile_Help"));
            }
            if (_helpImageView != null)
            {
                ImageHelpers.SetImageResourceEx(_helpImageView,
                    this,
                    Resource.Drawable.question_mark
                    );
            }
        }

        /// <summary>
        /// Each handler added in SubscribeToViewEvents is removed here. C# events accept the same
        /// handler twice, so a later subscribe without this step would run each handler twice per
        /// event.
        /// </summary>
        protected override void UnsubscribeFromViewEvents()
        {
            if (_nomineeNameEditText != null)
            {
                _nomineeNameEditText.TextChanged -= NameTextChanged;
                _nomineeNameEditText.UnsubscribeFromViewEvents();
            }

            if (_nomineeMobileNumberEditText != null)
            {
                _nomineeMobileNumberEditText.UnsubscribeFromViewEvents();
                _nomineeMobileNumberEditText.TextChanged -= PhoneNumberTextChanged;
            }
            if (_relationshipEditText != null)
            {
                _relationshipEditText.UnsubscribeFromViewEvents();
                _relationshipEditText.TextChanged -= RelationshipEditTextChanged;
            }

            if (_skipTextView != null)
                _skipTextView.Click -= OnSkipButtonClick;

            if (_helpImageView != null)
                _helpImageView.Click -= _helpImageView_Click;
            if (_relationshipPickerView!=null)
            {
                _relationshipPickerView.Click -= RelationshipPickerView_Click;

            }
            // Mirrors the BindClick call at the end of SubscribeToViewEvents.
            UIHelpers.UnbindClick(_changeCountryLinearLayout, OnClickCountryPickerLayout);

            base.UnsubscribeFromViewEvents();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            if (_nomineeNameEditText != null)
            {
                _nomineeNameEditText.SubscribeToViewEvents();
                _nomineeNameEditText.TextChanged += NameTextChanged;
            }

            if (_nomineeMobileNumberEditText != null)
            {
                _nomineeMobileNumberEditText.SubscribeToViewEvents();
                _nomineeMobileNumberEditText.TextChanged += PhoneNumberTextChanged;
            }

            if (_relationshipEditText != null)
            {
                _relationshipEditText.SubscribeToViewEvents();
                _relationshipEditText.TextChanged += RelationshipEditTextChanged;
            }

            if (_skipTextView != null)
                _skipTextView.Click += OnSkipButtonClick;

            if (_helpImageView != null)
                _helpImageView.Click += _helpImageView_Click;
            if (_relationshipPickerView != null)
            {
                _relationshipPickerView.Click += RelationshipPickerView_Click;

            }
            UIHelpers.BindClick(_changeCountryLinearLayout, OnClickCountryPickerLayout);
        }

        /// <summary>
        /// Restores the phone number, name and relationship from
        /// NavigationServiceParameters.QuavoZo, then sets the Submit state.
        /// CheckForUpdatedCountryDetails is called last; any country or length changes it makes
        /// come back through OnViewModelPropertyChanged.
        /// </summary>
        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            UpdatePhoneNumber();
            UpdateName();
            UpdateSelectedRelationshipName();
            UpdateContinueButton();
            ViewModel.CheckForUpdatedCountryDetails();
        }

        /// <summary>
        /// Only the country response, phone length and CanContinue properties update views here;
        /// every other property name falls through to the default case.
        /// </summary>
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(LifeInsuranceAddNomineeQuavoZoViewModel.PhoneNumberCountryResponse):
                    UpdateUserNationality();
                    break;
                case nameof(LifeInsuranceAddNomineeQuavoZoViewModel.PhoneNumberLength):
                    UpdatePhoneNumberLength();
                    break;
                case nameof(LifeInsuranceAddNomineeQuavoZoViewModel.CanContinue):
                    UpdateContinueButton();
                    break;
                default:
                    break;
            }
        }

        void OnClickCountryPickerLayout(object sender, EventArgs e)
        {
            IAsyncCommand changeCountryCommand = ViewModel.ChangeCountryAsyncCommand;
            // With no command available, a tap on the country picker does nothing.
            if (changeCountryCommand == null) return;
            // The click handler cannot await, so the task is handed off and any exception goes to
            // the view model's error handler instead of escaping the UI event.
            TaskUtilities.FireAndForgetSafeAsync(changeCountryCommand.ExecuteAsync(), ViewModel.ErrorHandler);
        }

        void UpdateSelectedRelationshipName()
        {
            // With no relationship chosen yet, the field keeps the placeholder set in
            // SetupRelationshipEditTextWithFloatingHint.
            if (NavigationServiceParameters.QuavoZo.LifeInsuranceRelationshipQuavoZoResponse == null) return;

            // A response whose Name is null falls back to the same "select relationship"
            // placeholder text.
            _relationshipEditText?.SetText(NavigationServiceParameters.QuavoZo.LifeInsuranceRelationshipQuavoZoResponse.Name == null ? LocalizationHelpers.GetString($"QuavoZo_Select_Relationship_Title") : NavigationServiceParameters.QuavoZo.LifeInsuranceRelationshipQuavoZoResponse.Name);
        }

        void UpdatePhoneNumberLength()
        {
            if (_nomineeMobileNumberEditText == null) return;
            // Caps the number of characters the field accepts at the length the view model reports
            // for the selected country.
            _nomineeMobileNumberEditText?.SetMaxLength(ViewModel.PhoneNumberLength);
        }

        void UpdateUserNationality()
        {
            // The flag image is looked up from the country Code. The prefix is "+" followed by
            // IsdCode, so an IsdCode of 44 shows "+44", and a missing response shows just "+".
            var resId = ResourceHelpers.GetCountryFlagResourceId(this, ViewModel?.PhoneNumberCountryResponse?.Code);
            ImageHelpers.SetImageResourceEx(_changeCountryImageView, this, resId);
            UIHelpers.SetText(_changeCountryPrefixTextView, $"+{ViewModel?.PhoneNumberCountryResponse?.IsdCode}");
        }

        void UpdateContinueButton()
        {
            // A missing view model counts as not busy and not ready, which leaves Submit disabled.
            var isBusy = ViewModel?.IsBusy ?? false;
            var shouldContinue = ViewModel?.CanContinue ?? false;

            // Submit is enabled only when CanContinue is true and nothing is busy. For example,
            // CanContinue true with IsBusy true gives a disabled button showing its busy state.
            UIHelpers.SetEnabled(ContinueButton, shouldContinue && !isBusy);
            ContinueButton.SetIsBusy(isBusy);
        }

        void UpdatePhoneNumber()
        {
            if (_nomineeMobileNumberEditText != null)
            {
                // LifeInsurancNomineePhone is the shared-state property name as declared; renaming
                // it means changing it there too.
                _nomineeMobileNumberEditText.SetText(NavigationServiceParameters.QuavoZo.LifeInsurancNomineePhone);

                // If the field has focus, the caret moves to the end of the restored text so
                // typing carries on after it; a missing text gives position 0.
                if (_nomineeMobileNumberEditText.EditText?.HasFocus == true)
                {
                    _nomineeMobileNumberEditText.EditText?.SetSelection(_nomineeMobileNumberEditText.EditText?.Text?.Length ?? 0);
                }
            }
        }

        void SetupNameEditTextWithFloatingHint()
        {
            if (_nomineeNameEditText == null) return;
            // Restricts name input to letters. The second argument is passed as false.
            _nomineeNameEditText.SetDigitType(InputFieldDigitType.Alpha, false);
            _nomineeNameEditText.SetHint(LocalizationHelpers.GetString("QuavoZo_NomineeName_Title"));
            _nomineeNameEditText.SetHintWhenFocused(LocalizationHelpers.GetString("QuavoZo_Enter_FullName_Title"));
            _nomineeNameEditText.SetIsMandatory(true);

            // Opens the keyboard on the name field, making it the first field the user fills.
            _nomineeNameEditText?.ShowKeyboard();
        }

        void SetupPhoneNumberEditTextWithFloatingHint()
        {
            if (_nomineeMobileNumberEditText == null) return;
            // The mobile number is optional, unlike the name and relationship fields.
            _nomineeMobileNumberEditText.SetIsMandatory(false);
            _nomineeMobileNumberEditText.SetHint(LocalizationHelpers.GetString("MobileRecharge_AddBeneficiary_MobileNumber"));
            _nomineeMobileNumberEditText?.SetHintWhenFocused(Strings.MobileRecharge_AddBeneficiary_International_MobileNumber_Example);
            // Numeric input type and digit type together limit the field to digits.
            _nomineeMobileNumberEditText.SetInputType(InputTypes.ClassNumber);
            _nomineeMobileNumberEditText.SetDigitType(InputFieldDigitType.Numeric, false);
            // No prefix appears inside the field; the dialling code is shown in
            // _changeCountryPrefixTextView instead.
            _nomineeMobileNumberEditText.SetPrefix(null);
        }

        void SetupRelationshipEditTextWithFloatingHint()
        {
            if (_relationshipEditText == null) return;
            _relationshipEditText.SetIsMandatory(true);

            _relationshipEditText.SetHint(LocalizationHelpers.GetString($"QuavoZo_RelationshipLabel_Title"));
            // The placeholder is set as the field's text, not as a hint.
            // UpdateSelectedRelationshipName replaces it once a relationship is chosen.
            _relationshipEditText.SetText(LocalizationHelpers.GetString($"QuavoZo_Select_Relationship_Title"));
            _relationshipEditText.SetDigitType(InputFieldDigitType.Alpha, false);
        }
        
        void UpdateName()
        {
            if (_nomineeNameEditText != null)
            {
                _nomineeNameEditText.SetText(NavigationServiceParameters.QuavoZo.LifeInsurancNomineeName);

                if (_nomineeNameEditText.EditText?.HasFocus == true)
                {
                    _nomineeNameEditText.EditText?.SetSelection(_nomineeNameEditText.EditText?.Text?.Length ?? 0);
                }
            }
        }

        /// <summary>
        /// Every keystroke sends the full current text to the view model. The returned task is not
        /// awaited.
        /// </summary>
        private void NameTextChanged(object sender, string text)
        {
            ViewModel?.UpdateNomineeNameCommandAsync?.ExecuteAsync(text);
        }

        private void PhoneNumberTextChanged(object sender, string text)
        {
            ViewModel?.UpdateNomineeMobileNumberCommandAsync?.ExecuteAsync(text);
        }

        private void RelationshipEditTextChanged(object sender, string text)
        {
            // A relationship change also re-sends the name field's current text, so the view model
            // holds both values before it evaluates the relationship update.
            ViewModel?.UpdateNomineeNameCommandAsync?.ExecuteAsync(_nomineeNameEditText.EditText?.Text);
            ViewModel?.UpdateRelationshipCommandAsync?.ExecuteAsync(text);
        }

        private void OnSkipButtonClick(object sender, EventArgs e)
        {
            // The keyboard is hidden before Skip navigates away, so it does not stay open over the
            // next screen.
            KeyboardHelper.HideSoftKeyboard();
            TaskUtilities.FireAndForgetSafeAsync(ViewModel?.SkipAsyncCommand?.ExecuteAsync(), ViewModel?.ErrorHandler);
        }
        private void _helpImageView_Click(object sender, EventArgs e)
        {
            // Starts the view model's help-video navigation command when the question-mark icon is
            // tapped.
            TaskUtilities.FireAndForgetSafeAsync(ViewModel?.GoToLifeInsuranceVideoHelperAsyncCommand?.ExecuteAsync(), ViewModel?.ErrorHandler);
        }

        private void RelationshipPickerView_Click(object sender, EventArgs e)
        {
            // Opens the relationship picker. The selection is read back later from
            // NavigationServiceParameters in UpdateSelectedRelationshipName.
            TaskUtilities.FireAndForgetSafeAsync(ViewModel?.GoToRelationShipPickerAsyncCommand?.ExecuteAsync(), ViewModel?.ErrorHandler);
        }

        /// <summary>
        /// Drops the activity's references to the form views before the base cleanup runs.
        /// </summary>
        protected override void Cleanup()
        {
            _nomineeNameEditText = null;
            _nomineeMobileNumberEditText = null;
            _changeCountryLinearLayout = null;
            _changeCountryPrefixTextView = null;
            _changeCountryImageView = null;
            base.Cleanup();
        }
    }
}
