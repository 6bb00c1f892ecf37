/*
 * Shows a sign-up screen offering one subscription plan, with a title, a description, an icon, a
 * list of features, a fee, a subscribe button and a skip-for-now link. FindControls fills the view
 * fields, and SetupControls fills them with localized text and formatted spans. After that, view
 * model property changes drive the screen: a new Subscription redraws the icon, features and fee,
 * and a CanContinue change refreshes the subscribe button. Both clicks start view model commands
 * without awaiting them and pass the view model's ErrorHandler along.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content.PM;
using Android.Widget;
using Java.Lang;
using Microsoft.AppCenter.Analytics;
using static BelteZo.Base.Services.Helpers.Globals;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules.SignUp;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Core.Subscriptions;
using BelteZo.Droid.Helpers;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Models.Api.Subscriptions;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.SignUp
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SecurityAlertSubscriptionActivity : ActivityBase<SecurityAlertSubscriptionViewModel>
    {
        /// <summary>
        /// FindControls fills these view references, and the setup, update and busy-state methods
        /// below read them.
        /// </summary>
        private TextView _subscriptionTitleTextView;
        private TextView _subscriptionDescriptionTextView;
        private AppCompatImageView _imageView;
        private NestedRecyclerView _featuresRecyclerView;
        private ButtonWithSpinner _subscribeButton;
        private TextView _skipForNowTextView;
        private TextView _subscriptionFooterTextView;
        /// <summary>
        /// SetupControls hides this and nothing else in this class shows it again.
        /// </summary>
        private ElriFen _progressBar;
        private TextView _feeTextView;

        protected override int LayoutId => Resource.Layout.security_alert_subscription_screen;

        protected override int NavigationColorResourceId => Resource.Color.n_purple;

        protected override void FindControls()
        {
            base.FindControls();
            _imageView = FindViewById<AppCompatImageView>(Resource.Id.subscriptionImageView);
            _subscriptionTitleTextView = FindViewById<TextView>(Resource.Id.subscriptionTitleTextView);
            _subscriptionDescriptionTextView = FindViewById<TextView>(Resource.Id.subscriptionDescriptionTextView);
            _featuresRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.subscriptionFeaturesRecyclerView);
            _subscribeButton = FindViewById<ButtonWithSpinner>(Resource.Id.subscribeButton);
            _skipForNowTextView = FindViewById<TextView>(Resource.Id.skipForNowTextView);
            _subscriptionFooterTextView = FindViewById<TextView>(Resource.Id.subscriptionFooterTextView);
            _progressBar = FindViewById<ElriFen>(Resource.Id.securityAlertSubscriptionProgressBar);
            // Gives the icon a default image before any subscription arrives. UpdateSubscription
            // later swaps in the plan's own icon, or hides the image while there is no plan.
            _imageView?.SetImageResourceEx(this, Resource.Drawable.round_tick);
            _feeTextView = FindViewById<TextView>(Resource.Id.subscriptionFeeTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            _featuresRecyclerView?.SetLayoutManager(new LinearLayoutManager(this));
            _subscriptionTitleTextView?.SetText(LocalizationHelpers.GetString("Signup_SecurityAlerts"));
            var description = LocalizationHelpers.GetString("Signup_SecurityAlerts_Description");
            // The description is built as a styled span (regular font, gray, size 18), so it goes
            // through SetTextFormatted rather than plain SetText.
            var formattedDescription = SpannableHelpers.GetFormattedText(this, Resource.Font.regular, description, Resource.Color.n_gray2, 18);
            _subscriptionDescriptionTextView.SetTextFormatted(formattedDescription);
            _subscribeButton?.SetText(LocalizationHelpers.GetString("Subscribe_Button"));
            _skipForNowTextView?.SetText(LocalizationHelpers.GetString("CTA_SkipForNow"));
            var subscriptionFooterPart1 = SpannableHelpers.GetFormattedText(this, Resource.Font.light, LocalizationHelpers.GetString("Signup_CancelSubscription"), Resource.Color.subscription_feature_highlight_color, 12);
            var subscriptionFooterPart2 = SpannableHelpers.GetFormattedText(this, Resource.Font.medium, LocalizationHelpers.GetString("Signup_ProfileManageSubscription"), Resource.Color.subscription_feature_highlight_color, 12);
            // Joins two spans of the same color and size, light font then medium font, into one
            // text, so the second phrase reads as the emphasized end of the first.
            _subscriptionFooterTextView.SetTextFormatted(SpannableHelpers.Concat(subscriptionFooterPart1, subscriptionFooterPart2));
            _progressBar?.SetVisible(false);
            // Applies the current busy and CanContinue state right away, so the button is correct
            // before any property-change notification arrives.
            SetIsBusy();
        }

        /// <summary>
        /// The isBusy argument is not read here. SetIsBusy reads IsBusy and CanContinue from the
        /// view model directly, so the button always reflects the view model.
        /// </summary>
        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);
            SetIsBusy();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            // Only these two properties affect this screen. Every other property is left to the
            // base handler.
            switch (propertyName)
            {
                case nameof(ViewModel.Subscription):
                    UpdateSubscription();
                    break;
                case nameof(ViewModel.CanContinue):
                    SetIsBusy();
                    break;
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            // The same method groups are removed in UnsubscribeFromViewEvents, so repeated
            // subscribe/unsubscribe cycles never stack duplicate handlers.
            _subscribeButton?.BindClick(SubscribeClick);
            if (_skipForNowTextView != null) _skipForNowTextView.Click += SkipForNowTextViewClick;
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _subscribeButton?.UnbindClick(SubscribeClick);
            if (_skipForNowTextView != null) _skipForNowTextView.Click -= SkipForNowTextViewClick;
            // Base runs last here, mirroring SubscribeToViewEvents where base runs first.
            base.UnsubscribeFromViewEvents();
        }

        /// <summary>
        /// With a null Subscription, the image and feature list are hidden and SetFee clears the
        /// fee text. Otherwise all three are rebuilt from the plan's code, features, fee and
        /// iteration.
        /// </summary>
        private void UpdateSubscription()
        {
            var subscription = ViewModel?.Subscription;
            _imageView?.SetImageResourceEx(this, SubscriptionHelpers.GetIconFromCode(subscription?.Code));
            _imageView?.SetVisible(ViewModel?.Subscription != null);
            SetFeatures(subscription?.Features);
            _featuresRecyclerView?.SetVisible(ViewModel?.Subscription != null);
            // Fee falls back to 0 only to satisfy the decimal parameter. SetFee returns before
            // formatting when there is no subscription.
            SetFee(subscription?.Fee ?? 0, subscription?.FeeIteration);
        }

        /// <summary>
        /// Builds two lines, the amount in bold at size 20 and the billing period in regular at
        /// size 14, both in the primary color. For example, fee 49.00 with iteration "per month"
        /// gives "AED 49.00", a newline, then "per month".
        /// </summary>
        private void SetFee(decimal fee, string iteration)
        {
            if (_feeTextView == null) return;
            if (ViewModel?.Subscription == null)
            {
                _feeTextView.Text = string.Empty;
                return;
            }
            var feePart1 = SpannableHelpers.GetFormattedText(this, Resource.Font.bold, $"AED {fee}", Resource.Color.colorPrimary, 20);
            var feePart2 = SpannableHelpers.GetFormattedText(this, Resource.Font.regular, iteration, Resource.Color.colorPrimary, 14);
            _feeTextView.TextFormatted = SpannableHelpers.Concat(feePart1, SpannableHelpers.NewLineCharSequence(), feePart2);
        }

        private void SetFeatures(IReadOnlyList<SubscriptionFeature> features)
        {
            if (_featuresRecyclerView == null) return;

            // A fresh adapter is created on every call, so each Subscription change replaces the
            // whole feature list instead of updating rows in place.
            var adapter = new SubscriptionFeaturesAdapter(this);
            adapter.SetData(features);
            _featuresRecyclerView.SetAdapter(adapter);
        }

        private void SubscribeClick(object sender, EventArgs e)
        {
            // Returns at once without awaiting. Failures of the command go to
            // FireAndForgetSafeAsync along with the view model's ErrorHandler.
            ViewModel?.SubscribeAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        private void SkipForNowTextViewClick(object sender, EventArgs e)
        {
            ViewModel?.SkipAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        /// <summary>
        /// Falls back to busy=true and canContinue=false when there is no view model, so the button
        /// shows its spinner and stays disabled. With IsBusy false and CanContinue true, it shows
        /// no spinner and is enabled.
        /// </summary>
        private void SetIsBusy()
        {
            var isBusy = ViewModel?.IsBusy ?? true;
            _subscribeButton?.SetIsBusy(isBusy);
            var canContinue = ViewModel?.CanContinue ?? false;
            _subscribeButton.SetEnabled(canContinue);
        }
    }
}
