/*
 * Shows photo-taking tips for the identity document chosen in the KYC navigation parameters, with
 * a continue button and a contact-us button. FindControls stores the views in fields, and
 * SetupControls reads the document type once to fill the tip rows and images through one of two
 * Show methods. The contact button's click handler is attached and detached with the view-event
 * hooks, and Cleanup drops every view reference before handing over to the base.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.SignUp;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.KYC;

namespace BelteZo.Droid.Core.SignUp
{
    /// <summary>
    /// Photo tips for the ID. Emirates ID shows three numbered tips and four images; passport shows
    /// two tips and three images.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class IdPhotoHelpActivity : ActivityBase<IdPhotoHelpViewModel>
    {
        /// <summary>
        /// Container of the third tip row; both Show methods set its visibility, so its final state
        /// never depends on the layout's default.
        /// </summary>
        private LinearLayout _helpLinearLayout3;
        private TextView _helpTextView1;
        private TextView _helpTextView2;
        private TextView _helpTextView3;
        private TextView _helpIndexTextView1;
        private TextView _helpIndexTextView2;
        private TextView _helpIndexTextView3;
        /// <summary>
        /// Four image slots: the Emirates ID path fills all four, while the passport path fills
        /// only the first three.
        /// </summary>
        private AppCompatImageView _imageView1;
        private AppCompatImageView _imageView2;
        private AppCompatImageView _imageView3;
        private AppCompatImageView _imageView4;
        /// <summary>
        /// The same method group, OnContactUsClick, is passed to both BindClick and UnbindClick, so
        /// the detach matches the attach.
        /// </summary>
        private ButtonWithSpinner _contactUsButton;

        /// <summary>
        /// FindControls looks up view ids inside this layout.
        /// </summary>
        protected override int LayoutId => Resource.Layout.Page_IdPhotoHelp;

        public IdPhotoHelpActivity()
        {
        }

        /// <summary>
        /// Takes an existing Java handle and its ownership mode and passes both to the base.
        /// </summary>
        public IdPhotoHelpActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        /// <summary>
        /// The fields are assigned only here; SetupControls, the Show methods and the event hooks
        /// all read them, so they rely on this having run first.
        /// </summary>
        protected override void FindControls()
        {
            base.FindControls();
            _helpLinearLayout3 = FindViewById<LinearLayout>(Resource.Id.helpLinearLayout3);
            _helpTextView1 = FindViewById<TextView>(Resource.Id.helpTextView1);
            _helpTextView2 = FindViewById<TextView>(Resource.Id.helpTextView2);
            _helpTextView3 = FindViewById<TextView>(Resource.Id.helpTextView3);
            _helpIndexTextView1 = FindViewById<TextView>(Resource.Id.helpIndexTextView1);
            _helpIndexTextView2 = FindViewById<TextView>(Resource.Id.helpIndexTextView2);
            _helpIndexTextView3 = FindViewById<TextView>(Resource.Id.helpIndexTextView3);
            _imageView1 = FindViewById<AppCompatImageView>(Resource.Id.imageView1);
            _imageView2 = FindViewById<AppCompatImageView>(Resource.Id.imageView2);
            _imageView3 = FindViewById<AppCompatImageView>(Resource.Id.imageView3);
            _imageView4 = FindViewById<AppCompatImageView>(Resource.Id.imageView4);
            _contactUsButton = FindViewById<ButtonWithSpinner>(Resource.Id.contactUsButton);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Text and images are chosen once, at setup; a change to the document type later is
            // not reflected.
            switch (NavigationServiceParameters.KYC.IdentificationDocumentType)
            {
                // A document type that matches neither case leaves the tip texts, index labels,
                // third-row visibility and images as the layout defines them.
                case IdentificationDocumentType.EmiratesId:
                    ShowEmiratesIdHelp();
                    break;
                case IdentificationDocumentType.Passport:
                    ShowPassportHelp();
                    break;
            }

            // ContinueButton is read once into a local, and its label is set only when the layout
            // provides one.
            var continueButton = ContinueButton;
            if (continueButton != null)
            {
                UIHelpers.SetText(continueButton, LocalizationHelpers.GetString("CTA_OkGotIt"));
            }

            // The contact label is always set here, with no null check on the field.
            UIHelpers.SetText(_contactUsButton, LocalizationHelpers.GetString("ContactUs"));
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            // Unlike the other controls, this assumes the contact button exists in the layout.
            _contactUsButton.BindClick(OnContactUsClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            // Detaches this class's handler first and then lets the base unsubscribe, the reverse
            // of the order used in SubscribeToViewEvents.
            _contactUsButton.UnbindClick(OnContactUsClick);
            base.UnsubscribeFromViewEvents();
        }

        protected override void Cleanup()
        {
            // Every view field is cleared before the base cleanup, so the activity holds none of
            // these views afterwards.
            _helpLinearLayout3 = null;
            _helpTextView1 = null;
            _helpTextView2 = null;
            _helpTextView3 = null;
            _helpIndexTextView1 = null;
            _helpIndexTextView2 = null;
            _helpIndexTextView3 = null;
            _imageView1 = null;
            _imageView2 = null;
            _imageView3 = null;
            _imageView4 = null;
            _contactUsButton = null;
            base.Cleanup();
        }

        private void OnContactUsClick(object sender, EventArgs e)
        {
            // Because of the null-conditional chain, a null ViewModel or command skips the whole
            // expression, including FireAndForgetSafeAsync; otherwise the task is not awaited and
            // its errors go to the view model's ErrorHandler.
            ViewModel?.NavigateToContactUsAsyncCommand?.ExecuteAsync()
                .FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        /// <summary>
        /// Numbering is set here as plain text, not taken from localized strings.
        /// </summary>
        private void ShowEmiratesIdHelp()
        {
            UIHelpers.SetText(_helpIndexTextView1, "1. ");
            UIHelpers.SetText(_helpIndexTextView2, "2. ");
            UIHelpers.SetText(_helpIndexTextView3, "3. ");
            // Shown explicitly here because the passport path hides this row.
            UIHelpers.SetVisible(_helpLinearLayout3,true);
            UIHelpers.SetText(_helpTextView1, LocalizationHelpers.GetString("KYC_Help_EmiratesId_1"));
            UIHelpers.SetText(_helpTextView2, LocalizationHelpers.GetString("KYC_Help_EmiratesId_2"));
            UIHelpers.SetText(_helpTextView3, LocalizationHelpers.GetString("KYC_Help_EmiratesId_3"));

            // Drawables _1 to _4 fill slots 1 to 4 in order.
            _imageView1.SetImageResourceEx(this, Resource.Drawable.Help_emiratesId_1);    
            _imageView2.SetImageResourceEx(this, Resource.Drawable.Help_emiratesId_2);
            _imageView3.SetImageResourceEx(this, Resource.Drawable.Help_emiratesId_3);
            _imageView4.SetImageResourceEx(this, Resource.Drawable.Help_emiratesId_4);
        }
        
        /// <summary>
        /// The third tip row is hidden, and its index and text are not set. _imageView4 is left
        /// untouched, keeping whatever the layout gives it.
        /// </summary>
        private void ShowPassportHelp()
        {
            UIHelpers.SetText(_helpIndexTextView1, "1. ");
            UIHelpers.SetText(_helpIndexTextView2, "2. ");
            UIHelpers.SetVisible(_helpLinearLayout3,false);
            UIHelpers.SetText(_helpTextView1, LocalizationHelpers.GetString("KYC_Help_Passport_1"));
            UIHelpers.SetText(_helpTextView2, LocalizationHelpers.GetString("KYC_Help_Passport_2"));

            // Passport tips reuse the Emirates ID drawables in a different order.
            _imageView1.SetImageResourceEx(this, Resource.Drawable.Help_emiratesId_1);  
            // Slot 2 gets drawable _0, which the Emirates ID path never uses, and slot 3 gets _4,
            // which Emirates ID puts in slot 4.
            _imageView2.SetImageResourceEx(this, Resource.Drawable.Help_emiratesId_0);
            _imageView3.SetImageResourceEx(this, Resource.Drawable.Help_emiratesId_4);
        }
    }
}
