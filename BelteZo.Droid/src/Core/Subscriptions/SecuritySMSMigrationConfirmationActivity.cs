/*
 * Shows the SMS migration confirmation screen on top of ActivityBase, with a fixed description,
 * image and two localized buttons. The continue button from the base class is only relabelled
 * here, and no click handler for it is bound in this class. The upgrade button runs the view
 * model's ActivateAsyncCommand without awaiting it. The toolbar layout depends on the current
 * wizard flow.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using BelteZo.Core.Modules.Subscriptions;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Base.Utilities;
using BelteZo.Models;
using AndroidX.AppCompat.Widget;

namespace BelteZo.Droid.Core.Subscriptions
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SecuritySMSMigrationConfirmationActivity : ActivityBase<SecuritySMSMigrationConfirmationViewModel>
    {
        private TextView _descriptionTextView;
        private ButtonWithSpinner _upgradeNowButton;
        private AppCompatImageView _descriptionImageView;

        protected override int LayoutId => Resource.Layout.fragment_security_sms_migration_confirmation;
        
        #region Android lifecycle Methods
        
        protected override int StatusBarColorResourceId => Resource.Color.Background;

        /// <summary>
        /// Only the "SignUp" flow gets the main toolbar with a shadow. Any other value, including
        /// null, falls through to the base layout.
        /// </summary>
        protected override int GetToolbarLayoutId()
        {
            switch (NavigationServiceParameters.WizardFlow)
            {
                case "SignUp":
                    return Resource.Layout.toolbar_main_with_shadow;
            }
            return base.GetToolbarLayoutId();
        }

        #endregion

        #region ActivityBase Methods

        protected override void FindControls()
        {
            base.FindControls();
            _descriptionImageView = FindViewById<AppCompatImageView>(Resource.Id.description_ImageView);
            _upgradeNowButton = FindViewById<ButtonWithSpinner>(Resource.Id.upgradeNowButton);
            _descriptionTextView = FindViewById<TextView>(Resource.Id.description_TextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            UIHelpers.SetText(ContinueButton, LocalizationHelpers.GetString("SecuritySmsMigration_YesCancel"));
            UIHelpers.SetText(_upgradeNowButton, LocalizationHelpers.GetString("SecuritySmsMigration_Upgrade"));
            UIHelpers.SetText(_descriptionTextView, LocalizationHelpers.GetString("SecuritySmsMigration_NoThanks_Description"));
            // Extension call on the image view, skipped when the layout has no matching view.
            _descriptionImageView?.SetImageResourceEx(this, Resource.Drawable.Update_SMS_Migration_image);
        }


        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            // The handler is bound after base setup and unbound before base teardown, so the order
            // mirrors itself.
            UIHelpers.BindClick(_upgradeNowButton, UpgradeButtonClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            UIHelpers.UnbindClick(_upgradeNowButton, UpgradeButtonClick);
            base.UnsubscribeFromViewEvents();
        }
        
        #endregion
        
        #region Events
        
        /// <summary>
        /// Starts the activation command and returns at once; failures go to the view model's
        /// ErrorHandler.
        /// </summary>
        private void UpgradeButtonClick(object? sender, EventArgs e)
        {
            TaskUtilities.FireAndForgetSafeAsync(ViewModel?.ActivateAsyncCommand?.ExecuteAsync(), ViewModel?.ErrorHandler);
        }
        
        #endregion
    }
}
