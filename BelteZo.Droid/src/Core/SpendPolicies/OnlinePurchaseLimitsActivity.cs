/*
 * Lets the user switch a limit on online purchases on or off and shows which option is active.
 * Tapping the enable or disable layout sends true or false to UpdatePolicyStatusCommandAsync. When
 * the view model then reports OnlinePurchaseLimitsPolicy, UpdateLayout raises the active option,
 * swaps the radio icons and rewrites the title with the current limit. SetupControls first fills
 * fixed labels and icons: the enable option shows as selected and the title uses the value 500
 * until a policy arrives. A progress bar follows the view model's busy state.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules.SpendPolicies;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.SpendPolicies
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class OnlinePurchaseLimitsActivity : ActivityBase<OnlinePurchaseLimitsViewModel>
    {
        #region Properties

        // Views
        private TextView _disableLimitsCTATextView;
        private TextView _enableLimitsCTATextView;
        private TextView _titleLabel;

        private TextView _cardTextView;
        private TextView _waysTextView;

        private TextView _passwordTextView;
        private TextView _otpTextView;

        private AppCompatImageView _cardImageView;
        private AppCompatImageView _passwordImageView;
        private AppCompatImageView _otpImageView;

        private AppCompatImageView _enablePolicyIcon;
        private AppCompatImageView _disablePolicyIcon;

        private LinearLayout _disableLimitsLayout;
        private LinearLayout _enableLimitsLayout;
        private ElriFen _loadingProgressBar;

        // Layout
        protected override int LayoutId => Resource.Layout.layout_onlinepurchaselimits;

        protected override int NavigationColorResourceId =>
            Resource.Color.primaryBackgroundColor;

        protected override int StatusBarColorResourceId => Resource.Color.primaryBackgroundColor;

        protected override string MainMenuItem => "/home";

        #endregion

        #region Constructors

        /// <summary>
        /// Android uses the parameterless constructor when it creates the activity itself.
        /// </summary>
        public OnlinePurchaseLimitsActivity()
        {
        }

        /// <summary>
        /// The Xamarin runtime uses this constructor when it wraps an existing Java-side instance
        /// with a JNI handle.
        /// </summary>
        public OnlinePurchaseLimitsActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion

        #region Lifecycle Methods

        protected override void FindControls()
        {
            base.FindControls();

            _enableLimitsCTATextView = FindViewById<TextView>(Resource.Id.enableLimitsCTATextView);
            _disableLimitsCTATextView = FindViewById<TextView>(Resource.Id.disableLimitsCTATextView);

            _enablePolicyIcon = FindViewById<AppCompatImageView>(Resource.Id.enablePolicyIcon);
            _disablePolicyIcon = FindViewById<AppCompatImageView>(Resource.Id.disablePolicyIcon);

            _titleLabel = FindViewById<TextView>(Resource.Id.titleLabel);
            _waysTextView = FindViewById<TextView>(Resource.Id.waysTextView);

            _cardTextView = FindViewById<TextView>(Resource.Id.cardTextView);
            _passwordTextView = FindViewById<TextView>(Resource.Id.passwordTextView);
            _otpTextView = FindViewById<TextView>(Resource.Id.otpTextView);

            _cardImageView = FindViewById<AppCompatImageView>(Resource.Id.cardImageView);
            _passwordImageView = FindViewById<AppCompatImageView>(Resource.Id.passwordImageView);
            _otpImageView = FindViewById<AppCompatImageView>(Resource.Id.otpImageView);

            _disableLimitsLayout = FindViewById<LinearLayout>(Resource.Id.disableLimitsLayout);
            _enableLimitsLayout = FindViewById<LinearLayout>(Resource.Id.enableLimitsLayout);
            _loadingProgressBar = FindViewById<ElriFen>(Resource.Id.loadingProgressBar);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            SetupLabels();
            SetupImages();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            _disableLimitsLayout.BindClick(DisableOnlineTransactionsLimitsPolicy);
            _enableLimitsLayout.BindClick(EnableOnlineTransactionsLimitsPolicy);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _disableLimitsLayout.UnbindClick(DisableOnlineTransactionsLimitsPolicy);
            _enableLimitsLayout.UnbindClick(EnableOnlineTransactionsLimitsPolicy);

            base.UnsubscribeFromViewEvents();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            if (propertyName == nameof(ViewModel.OnlinePurchaseLimitsPolicy))
            {
                UpdateLayout();
            }
        }

        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);

            // The loader reads ViewModel.IsBusy, not the isBusy argument; a null ViewModel hides
            // the loader.
            UpdateLoader();
        }

        private void UpdateLoader()
        {
            _loadingProgressBar?.SetVisible(ViewModel?.IsBusy ?? false);
        }

        #endregion

        #region Methods

        private void SetupImages()
        {
            // These starting icons mark the enable option as selected until UpdateLayout applies
            // the real policy state.
            _enablePolicyIcon?.SetImageResourceEx(this, Resource.Drawable.ic_radio_btn_on);
            _disablePolicyIcon?.SetImageResourceEx(this, Resource.Drawable.ic_radio_btn_off);

            _cardImageView?.SetImageResourceEx(this, Resource.Drawable.ic_bullet_point);
            _passwordImageView?.SetImageResourceEx(this, Resource.Drawable.ic_key);
            _otpImageView?.SetImageResourceEx(this, Resource.Drawable.ic_sms);
        }

        private void SetupLabels()
        {
            // The title is first formatted with the fixed value 500; UpdateLayout replaces it once
            // a policy arrives, with the actual limit or with empty text.
            _titleLabel?.SetText(string.Format(LocalizationHelpers.GetString("SP_OnlinePurchaseLimits_TiteLabel"), "500"));
            // The disable layout carries the Yes text and the enable layout carries the No text,
            // matching the false and true values their click handlers send.
            _disableLimitsCTATextView?.SetText(LocalizationHelpers.GetString("CTA_Yes"));
            _waysTextView?.SetText(string.Format(LocalizationHelpers.GetString("SP_WaysToAvoidFraudTitle")));
            _enableLimitsCTATextView?.SetText(LocalizationHelpers.GetString("CTA_No"));
            _cardTextView?.SetText(LocalizationHelpers.GetString("SP_NeverShareYourCardDetails"));
            _passwordTextView?.SetText(LocalizationHelpers.GetString("SP_NeverShareYourAppPassword"));
            _otpTextView?.SetText(LocalizationHelpers.GetString("SP_NeverShareYourOTP"));
        }

        private void EnableOnlineTransactionsLimitsPolicy(object sender, EventArgs e)
        {
            // The call is not awaited; the layout changes only when the view model raises
            // OnlinePurchaseLimitsPolicy.
            ViewModel?.UpdatePolicyStatusCommandAsync?.ExecuteAsync(true);
        }

        private void DisableOnlineTransactionsLimitsPolicy(object sender, EventArgs e)
        {
            ViewModel?.UpdatePolicyStatusCommandAsync?.ExecuteAsync(false);
        }

        private void UpdateLayout()
        {
            // A missing policy or a null IsActive counts as disabled, so the disable option is the
            // one highlighted.
            var isEnabled = ViewModel.OnlinePurchaseLimitsPolicy?.IsActive ?? false;
            // The selected option gets elevation 20 and the other gets 0. For example, IsActive
            // true raises the enable layout to 20, drops the disable layout to 0 and turns the
            // enable radio icon on.
            _disableLimitsLayout.Elevation = isEnabled ? 0 : 20;
            _enableLimitsLayout.Elevation = isEnabled ? 20 : 0;

            _enablePolicyIcon.SetImageResourceEx(this, isEnabled
                ? Resource.Drawable.ic_radio_btn_on
                : Resource.Drawable.ic_radio_btn_off);

            _disablePolicyIcon.SetImageResourceEx(this, isEnabled
                ? Resource.Drawable.ic_radio_btn_off
                : Resource.Drawable.ic_radio_btn_on);

            // The pattern match only passes when the limit's Value is a decimal above zero. For
            // example, a limit of 1000 formats the title with 1000, while a zero, negative or
            // missing limit clears the title to empty text.
            if (ViewModel?.OnlinePurchaseLimitsPolicy?.Limit?.Value is decimal limit && limit > 0)
            {
                _titleLabel?.SetText(string.Format(LocalizationHelpers.GetString("SP_OnlinePurchaseLimits_TiteLabel"), limit));
            }
            else
            {
                _titleLabel.SetText(string.Empty);
            }
        }

        #endregion
    }
}
