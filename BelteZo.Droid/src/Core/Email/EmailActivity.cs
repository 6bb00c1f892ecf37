/*
 * Collects the user's email and keeps it in step with the view model in both directions. Typing
 * writes EmailViewModel.Email, and a change of that property or an UpdateBindings call writes the
 * text back with the cursor at its end. The field takes plain text capped at 50 characters, is
 * focused with the keyboard shown, and is hidden from UXCam session recordings. In sign-up mode
 * the toolbar shows a Skip action in place of the title and back button; tapping it hides the
 * keyboard and runs the view model's skip command.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Com.UXCam;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Consts;
using Xamarin.Essentials;
using UIHelpers = BelteZo.Droid.Helpers.UIHelpers;
using BelteZo.Models;

namespace BelteZo.Droid.Core.Email
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class EmailActivity : ActivityBase<EmailViewModel>
    {
        #region Views
        private TextView _stepTitleTextView;
        private TextView _stepSubtitleTextView;
        private AutoFocusEditText _emailEditText;

        private TextView _skipTextView;
        #endregion
        #region ActivityBase

        protected override int LayoutId => Resource.Layout.activity_email;

        public EmailActivity()
        {
        }

        public EmailActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        /// <summary>
        /// Uses a toolbar layout that contains skipTextView, which FindToolbarControls looks up.
        /// </summary>
        protected override int GetToolbarLayoutId()
        {
            return Resource.Layout.component_toolbar_emailinofrmation;
        }

        protected override void FindControls()
        {
            base.FindControls();
            _stepTitleTextView = FindViewById<TextView>(Resource.Id.stepTitleTextView);
            _stepSubtitleTextView = FindViewById<TextView>(Resource.Id.stepSubtitleTextView);
            _emailEditText = FindViewById<AutoFocusEditText>(Resource.Id.emailEditText);
        }
        protected override void FindToolbarControls()
        {
            base.FindToolbarControls();
            _skipTextView = Toolbar?.FindViewById<TextView>(Resource.Id.skipTextView);
        }

        protected override void SetupToolbarControls()
        {
            base.SetupToolbarControls();
            UIHelpers.SetText(_skipTextView, LocalizationHelpers.GetString("CreateAccount_Email_Skip"));

            // Skip appears only in sign-up mode, where it replaces the title and back
            // button, so the user cannot go back from that step.
            var isSkipButtonVisible = NavigationServiceParameters.EmailUpdateMode == EmailUpdateMode.Signup;

            UIHelpers.SetVisible(_skipTextView, isSkipButtonVisible, true);
            UIHelpers.SetVisible(Toolbar?.ToolbarTitleTextView, !isSkipButtonVisible);
            UIHelpers.SetVisible(Toolbar?.BackButton, !isSkipButtonVisible);
        }
        protected override void SetupControls()
        {
            base.SetupControls();

            UIHelpers.SetText(_stepTitleTextView, LocalizationHelpers.GetString("CreateAccount_Email_Title"));
            UIHelpers.SetText(_stepSubtitleTextView, LocalizationHelpers.GetString("CreateAccount_Email_Subtitle"));
            // Starts the field empty; UpdateEmail writes the view-model value into it.
            UIHelpers.SetText(_emailEditText, string.Empty);
            _emailEditText?.FocusAndShowKeyboard();

            UXCam.OccludeSensitiveView(_emailEditText);
        }
        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            if (_emailEditText != null)
            {
                // Plain text input with a 50-character length filter.
                _emailEditText.InputType = InputTypes.ClassText;
				
                UIHelpers.AddFilters(_emailEditText, new InputFilterLengthFilter(50));

                _emailEditText.TextChanged += EmailEditTextOnTextChanged;
            }

            if (_skipTextView != null)
            {
                _skipTextView.Click += OnSkipButtonClick;
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            base.UnsubscribeFromViewEvents();

            if (_emailEditText != null)
            {
                // Filters are removed here so that the next subscribe adds the length filter to a
                // field without one.
                _emailEditText.RemoveInputFilters();
                _emailEditText.TextChanged -= EmailEditTextOnTextChanged;
            }
			
            if (_skipTextView != null)
            {
                _skipTextView.Click -= OnSkipButtonClick;
            }
        }
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            if (propertyName == nameof(EmailViewModel.Email))
            {
                UpdateEmail();
            }
        }
        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            UpdateEmail();
        }
        protected override void Cleanup()
        {
            _emailEditText = null;
            _stepTitleTextView = null;
            _stepSubtitleTextView = null;
            base.Cleanup();
        }
        /// <summary>
        /// Moving the cursor to the end keeps typing appending after the text is replaced; a null
        /// email sets the position to 0.
        /// </summary>
        private void UpdateEmail()
        {
            UIHelpers.SetText(_emailEditText, ViewModel?.Email);
            _emailEditText?.SetSelection(ViewModel?.Email?.Length ?? 0);
        }
        #endregion

        #region Control Events

        private void EmailEditTextOnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (ViewModel != null)
            {
                // Each edit pushes the full text to the view model, which may raise Email and come
                // back through UpdateEmail.
                ViewModel.Email = _emailEditText?.Text;
            }
        }

        private void OnSkipButtonClick(object sender, EventArgs e)
        {
            KeyboardHelper.HideSoftKeyboard();
            // Errors from the skip command go to the view model's error handler.
            ViewModel?.SkipAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }
        #endregion
    }
}
