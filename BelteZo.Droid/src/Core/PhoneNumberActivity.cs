/*
 * Phone-number entry step of a number wizard: a nine-digit field with a fixed prefix, a
 * phone-number text watcher and input filters. The watcher and filters are attached while view
 * events are subscribed and removed when they are unsubscribed. The field is occluded from UXCam
 * session capture, and the sign-up flow gets the create-account toolbar.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Text;
using Com.UXCam;
using BelteZo.Core.Modules;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls.InputFilters;
using BelteZo.Droid.Controls.TextWatchers;
using BelteZo.Droid.Helpers;
using BelteZo.Models;

namespace BelteZo.Droid.Core
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class PhoneNumberActivity : NumberWizardStepActivityBase<PhoneNumberViewModel>
    {
        private PhoneNumberTextWatcher _phoneNumberTextWatcher;

        protected override int LayoutId => Resource.Layout.page_phone_number;
        protected override bool IsSensitiveData => false;

        public PhoneNumberActivity() { }
        public PhoneNumberActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        protected override void SetupControls()
        {
            base.SetupControls();
            SetupEditText(9);
            UXCam.OccludeSensitiveView(EditText);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            AddPhoneNumberTextWatcher();
            // The filters are added on each subscription and stripped by RemoveInputFilters on
            // unsubscribe, so every subscribe pass starts from one fresh pair.
            EditText.AddFilters(new InputFilterLengthFilter(9), new PhoneNumberInputFilter());
        }

        protected override void UnsubscribeFromViewEvents()
        {
            RemovePhoneNumberTextWatcher();
            EditText.RemoveInputFilters();
            base.UnsubscribeFromViewEvents();
        }

        protected override int GetToolbarLayoutId()
        {
            var wizardFlow = NavigationServiceParameters.WizardFlow;

            if (wizardFlow == WizardFlow.SignUp.ToString())
            {
                return Resource.Layout.toolbar_create_account_wizard;
            }

            return base.GetToolbarLayoutId();
        }

        private void AddPhoneNumberTextWatcher()
        {
            // The null check stops repeated subscriptions from attaching a second watcher to the
            // same field.
            if (EditText != null && _phoneNumberTextWatcher == null)
            {
                _phoneNumberTextWatcher =
                    (PhoneNumberTextWatcher)TextWatcherFactory
                        .Create<PhoneNumberTextWatcher>()
                        .Attach(EditText);
            }
        }

        private void RemovePhoneNumberTextWatcher()
        {
            // Detaching and nulling lets the next AddPhoneNumberTextWatcher create and attach a
            // new watcher.
            _phoneNumberTextWatcher?.Detach();
            _phoneNumberTextWatcher = null;
        }

        private void SetupEditText(int numberLength)
        {
            if (EditText == null)
            {
                return;
            }

            EditText.TextSize = 20f;
            // Passes the nine-digit length and the fixed "+971" prefix string to the field's
            // Setup.
            EditText.Setup(numberLength, "+971", Resource.Drawable.underline_edit_text_inverse, Resource.Color.whiteText);
            EditText.FocusAndShowKeyboard();
        }
    }
}
