/*
 * Shows the contact screen with localized texts and starts a WhatsApp chat through the view model
 * when its main layout is tapped. The wizard flow in the navigation parameters chooses between two
 * image and subtitle sets, and the device-binding variant also hides the always-check block. The
 * click handler added in SubscribeToViewEvents is removed in UnsubscribeFromViewEvents. The
 * toolbar is inflated again and its events re-wired on every UpdateBindings.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.ContactUs;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using UIHelpers = BelteZo.Droid.Helpers.UIHelpers;

namespace BelteZo.Droid.Core.ContactUs
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class ContactUsActivity : ActivityBase<ContactUsViewModel>
    {
        #region Fields

        /// <summary>
        /// ContactUsLinearLayout is the tap target for the chat command; the text views are filled
        /// from localized strings in SetupControls.
        /// </summary>
        private LinearLayout ContactUsLinearLayout;
        private TextView TitleTextView;
        private TextView SubtitleTextView;
        private TextView NumberTextView;
        private TextView WhatsappChatTextView;
        private TextView AlwaysCheckTextView;
        private TextView IconTextView;
        private AppCompatImageView _chatImageView;
        private LinearLayout _contactUsAlwaysCheckLayout;

        #endregion

        #region ActivityBase

        protected override int LayoutId => Resource.Layout.activity_contactus;
        protected override int StatusBarColorResourceId => Resource.Color.almost_black_teal;
        protected override int NavigationColorResourceId => Resource.Color.almost_black_teal;

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            RefreshToolbar();
        }

        protected override void FindControls()
        {
            base.FindControls();
            ContactUsLinearLayout = FindViewById<LinearLayout>(Resource.Id.contactUsLinearLayout);
            TitleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            SubtitleTextView = FindViewById<TextView>(Resource.Id.subtitleTextView);
            NumberTextView = FindViewById<TextView>(Resource.Id.numberTextView);
            WhatsappChatTextView = FindViewById<TextView>(Resource.Id.whatsappChatTextView);
            AlwaysCheckTextView = FindViewById<TextView>(Resource.Id.alwaysCheckTextView);
            IconTextView = FindViewById<TextView>(Resource.Id.iconTextView);
            _chatImageView = FindViewById<AppCompatImageView>(Resource.Id.chatImageView);
            _contactUsAlwaysCheckLayout = FindViewById<LinearLayout>(Resource.Id.contactUsAlwaysCheckLayout);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            UIHelpers.SetText(TitleTextView, LocalizationHelpers.GetString("ContactUs_Title"));
            UIHelpers.SetText(NumberTextView, LocalizationHelpers.GetString("Call_Us"));
            UIHelpers.SetText(WhatsappChatTextView, LocalizationHelpers.GetString("Whatsapp_Chat"));
            UIHelpers.SetText(AlwaysCheckTextView, LocalizationHelpers.GetString("Always_Check_For"));
            UIHelpers.SetText(IconTextView, LocalizationHelpers.GetString("Icon"));

            // Only the "DeviceBinding" flow gets the frozen background image and the WhatsApp
            // subtitle and hides the always-check block; other flows leave that block as the
            // layout defines it.
            if (StringsHelpers.EqualsCI(NavigationServiceParameters.WizardFlow, "DeviceBinding"))
            {
                _chatImageView.SetImageResourceEx(this, Resource.Drawable.ic_frozenbackgroundimage);
                UIHelpers.SetText(SubtitleTextView, LocalizationHelpers.GetString("Contact_Us_Whatsapp_Subtitle"));
                UIHelpers.SetVisible(_contactUsAlwaysCheckLayout, false);
            }
            else
            {
                _chatImageView.SetImageResourceEx(this, Resource.Drawable.ic_chatimage);
                UIHelpers.SetText(SubtitleTextView, LocalizationHelpers.GetString("ContactUs_Subtitle"));
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            // The handler is attached only when the layout contains contactUsLinearLayout; the
            // unsubscribe applies the same check.
            if (ContactUsLinearLayout != null)
            {
                ContactUsLinearLayout.Click += ContactUsOnClicked;
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            base.UnsubscribeFromViewEvents();
            if (ContactUsLinearLayout != null)
            {
                ContactUsLinearLayout.Click -= ContactUsOnClicked;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Unsubscribing before subscribing keeps repeated UpdateBindings calls from adding the
        /// toolbar's handlers twice.
        /// </summary>
        private void RefreshToolbar()
        {
            InflateToolbar();
            Toolbar?.UnsubscribeFromViewEvents();
            Toolbar?.SubscribeToViewEvents();
        }

        #endregion

        #region Control Events

        private void ContactUsOnClicked(object sender, EventArgs e)
        {
            // The command runs fire-and-forget, so the click handler returns at once.
            ViewModel?.StartWhatsAppChatAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync();
        }
        #endregion

    }
}
