/*
 * Shows a dashboard recharge card bound to a RechargeCardViewModel. It looks up its views by id
 * and fills them with localized text, styled titles and fixed country flags. It keeps the phone
 * number and operator logo in step with the view model. UpdatePhoneNumber and UpdateOperator run
 * both from UpdateBindings and from OnViewModelPropertyChanged, so the card shows values set
 * before binding as well as later changes. Taps on three container layouts each start one async
 * command of the view model without awaiting it, reporting failures through the view model's
 * ErrorHandler.
 */
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using System;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using Android.OS;
using Android.Views;
using Bumptech.Glide;
using View = Android.Views.View;
using BelteZo.Base.Services;
using BelteZo.Base.Services.Helpers;

namespace BelteZo.Droid.Core.Dashboard
{
    public class RechargeCardFragment : FragmentBase<RechargeCardViewModel>
    {
        /// <summary>
        /// View references filled by FindControls from recharge_card_fragment; later methods read
        /// them, so they are only usable after that lookup.
        /// </summary>
        private ButtonWithSpinner _quickRechargeButton;
        private ButtonWithSpinner _rechargeNowButton;
        private ButtonWithSpinner _viewAllCountriesButton;
        private TextView _moreCountriesTextView;
        private TextView _phoneNumberTextView;
        private AppCompatImageView _userOperatorImageView;
        private AppCompatImageView _flag1ImageView;
        private AppCompatImageView _flag2ImageView;
        private AppCompatImageView _flag3ImageView;
        private TextView _rechargeMyNumberTitleTextView;
        private TextView _localRechargeTitleTextView;
        private TextView _internationalRechargeTitleTextView;
        /// <summary>
        /// Clickable containers: these, not the buttons above, receive the click handlers in
        /// SubscribeToViewEvents.
        /// </summary>
        private LinearLayout _rechargeMyNumberLinearLayout;
        private ConstraintLayout _localRechargeLayout;
        private ConstraintLayout _internationalRechargeLinearLayout;

        /// <summary>
        /// Layout resource that must hold every id FindControls looks up.
        /// </summary>
        protected override int LayoutId => Resource.Layout.recharge_card_fragment;

        public RechargeCardFragment()
        {
        }

        /// <summary>
        /// Drops the view references so the fragment no longer holds those views, then lets the
        /// base class finish its own cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _quickRechargeButton = null;
            _rechargeNowButton = null;
            _viewAllCountriesButton = null;
            _moreCountriesTextView = null;
            _flag1ImageView = null;
            _flag2ImageView = null;
            _flag3ImageView = null;
            _userOperatorImageView = null;

            base.Cleanup();
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _quickRechargeButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.quickRechargeButton);

            _rechargeNowButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.rechargeNowButton);

            _viewAllCountriesButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.viewAllCountriesButton);

            _moreCountriesTextView = view.FindViewById<TextView>(Resource.Id.moreCountriesTextView);

            _phoneNumberTextView = view.FindViewById<TextView>(Resource.Id.phoneNumberTextView);

            _userOperatorImageView = view.FindViewById<AppCompatImageView>(Resource.Id.userOperatorImageView);

            _flag1ImageView = view.FindViewById<AppCompatImageView>(Resource.Id.flag1ImageView);

            _flag2ImageView = view.FindViewById<AppCompatImageView>(Resource.Id.flag2ImageView);

            _flag3ImageView = view.FindViewById<AppCompatImageView>(Resource.Id.flag3ImageView);

            _rechargeMyNumberTitleTextView = view.FindViewById<TextView>(Resource.Id.rechargeMyNumberTitleTextView);

            _localRechargeTitleTextView = view.FindViewById<TextView>(Resource.Id.localRechargeTitleTextView);

            _internationalRechargeTitleTextView = view.FindViewById<TextView>(Resource.Id.internationalRechargeTitleTextView);

            _rechargeMyNumberLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.rechargeMyNumberLinearLayout);

            _localRechargeLayout = view.FindViewById<ConstraintLayout>(Resource.Id.localRechargeLayout);

            _internationalRechargeLinearLayout = view.FindViewById<ConstraintLayout>(Resource.Id.internationalRechargeLinearLayout);
        }

        /// <summary>
        /// Several calls here use fields without a null check, so the views they use must have been
        /// found in FindControls.
        /// </summary>
        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            SetupMoreCountriesTextView();

            SetupFlags();

            _rechargeMyNumberTitleTextView.SetText(LocalizationHelpers.GetString("MobileRecharge_RechargeMyNumber"));

            _quickRechargeButton.SetText(LocalizationHelpers.GetString("MobileRecharge_QuickRecharge"));

            _rechargeNowButton.SetText(LocalizationHelpers.GetString("Recharge_Now"));

            int fontSize = LocalizationHelpers.CurrentCulture.EqualsCI("ml") || LocalizationHelpers.CurrentCulture.EqualsCI("ta") ? 12 : 14;
            _viewAllCountriesButton.SetText(LocalizationHelpers.GetString("View_All"));

            // Titles use size 16 when the current culture matches "ml" or "ta" and 18 otherwise;
            // for example culture "ta" gives 16. Both titles share this size, the GilroyMedium
            // font and the primary font color.
            int textSizeTitle = LocalizationHelpers.CurrentCulture.EqualsCI("ml") || LocalizationHelpers.CurrentCulture.EqualsCI("ta") ? 16 : 18;
            var localRechargeTitle = SpannableHelpers.GetFormattedText(Context, Resource.Font.GilroyMedium, LocalizationHelpers.GetString("Local_Recharge"), Resource.Color.colorFontPrimary, textSizeTitle, false);

            var internationalRechargeTitle = SpannableHelpers.GetFormattedText(Context, Resource.Font.GilroyMedium, LocalizationHelpers.GetString("International_Recharge"), Resource.Color.colorFontPrimary, textSizeTitle, false);

            _localRechargeTitleTextView.SetTextFormatted(localRechargeTitle);

            _internationalRechargeTitleTextView.SetTextFormatted(internationalRechargeTitle);
        }

        /// <summary>
        /// Pushes the view model's current phone number and operator into the views, so values
        /// present before any property-change notification are also shown.
        /// </summary>
        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            UpdatePhoneNumber();
            UpdateOperator();
        }

        /// <summary>
        /// Binds on the containers: the "recharge my number" row starts QuickRechargeAsyncCommand,
        /// the local recharge layout RechargeNowAsyncCommand, and the international layout
        /// ViewAllAsyncCommand.
        /// </summary>
        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            _rechargeMyNumberLinearLayout.BindClick(OnQuickRechargeClick);
            _localRechargeLayout.BindClick(OnRechargeNowClick);
            _internationalRechargeLinearLayout.BindClick(OnViewAllClick);
        }

        /// <summary>
        /// Unbinds the same handler delegates bound in SubscribeToViewEvents before the base class
        /// runs, the reverse of the subscribe order.
        /// </summary>
        protected override void UnsubscribeFromViewEvents()
        {
            _rechargeMyNumberLinearLayout.UnbindClick(OnQuickRechargeClick);
            _localRechargeLayout.UnbindClick(OnRechargeNowClick);
            _internationalRechargeLinearLayout.UnbindClick(OnViewAllClick);

            base.UnsubscribeFromViewEvents();
        }

        /// <summary>
        /// Reacts only to PhoneNumber and MobileOperator; any other property name goes to the base
        /// and is otherwise ignored here.
        /// </summary>
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(ViewModel.PhoneNumber):
                {
                    UpdatePhoneNumber();

                    break;
                }

                case nameof(ViewModel.MobileOperator):
                {
                    UpdateOperator();

                    break;
                }
            }
        }

        /// <summary>
        /// Nothing happens without a view model; with one, ResourceHelpers.GetMobileOperatorLogo
        /// maps MobileOperator to a logo resource that is set on the image view, skipped if that
        /// view is null.
        /// </summary>
        private void UpdateOperator()
        {
            if (ViewModel != null)
            {
                _userOperatorImageView?.SetImageResourceEx(Activity, ResourceHelpers.GetMobileOperatorLogo(Activity, ViewModel.MobileOperator), w: 0, h: 0);
            }
        }

        /// <summary>
        /// With no view model the text is set from a null value rather than skipped.
        /// </summary>
        private void UpdatePhoneNumber()
        {
            _phoneNumberTextView.SetText(ViewModel?.PhoneNumber);
        }

        /// <summary>
        /// A null command does nothing; otherwise the returned task goes to FireAndForgetSafeAsync
        /// with ErrorHandler, so the click handler returns at once instead of awaiting the command.
        /// </summary>
        private void OnQuickRechargeClick(object sender, EventArgs e)
        {
            IAsyncCommand command = ViewModel.QuickRechargeAsyncCommand;

            command?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        /// <summary>
        /// Same pattern as OnQuickRechargeClick, for RechargeNowAsyncCommand.
        /// </summary>
        private void OnRechargeNowClick(object sender, EventArgs e)
        {
            IAsyncCommand command = ViewModel.RechargeNowAsyncCommand;

            command?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        /// <summary>
        /// Same pattern, for ViewAllAsyncCommand.
        /// </summary>
        private void OnViewAllClick(object sender, EventArgs e)
        {
            IAsyncCommand command = ViewModel.ViewAllAsyncCommand;

            command?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        /// <summary>
        /// Builds two styled parts, the "Countries_plus130" string at size 20 in GilroyMedium and
        /// the "Countries" string at size 18 in PoppinsMedium, and joins them with a line break so
        /// they show as two lines in one TextView.
        /// </summary>
        private void SetupMoreCountriesTextView()
        {
            var countries = SpannableHelpers.GetFormattedText(Activity, Resource.Font.GilroyMedium, LocalizationHelpers.GetString("Countries_plus130"), Resource.Color.colorFontPrimary, 20, false);
            var about = SpannableHelpers.GetFormattedText(Activity, Resource.Font.PoppinsMedium, LocalizationHelpers.GetString("Countries"), Resource.Color.colorFontPrimary, 18, false);

            _moreCountriesTextView.TextFormatted = SpannableHelpers.Concat(countries, SpannableHelpers.NewLineCharSequence(), about);
        }

        /// <summary>
        /// Each of the three flag views gets a fixed country code, independent of the view model; a
        /// missing view is skipped, and GetCountryFlagResourceId maps the code to the resource id
        /// that is set.
        /// </summary>
        private void SetupFlags()
        {
            if (_flag1ImageView != null)
            {
                var countryCode = "IN";
                _flag1ImageView?.SetImageResourceEx(Activity, ResourceHelpers.GetCountryFlagResourceId(Activity, countryCode), w: 0, h: 0);
            }

            if (_flag2ImageView != null)
            {
                var countryCode = "PK";
                _flag2ImageView?.SetImageResourceEx(Activity, ResourceHelpers.GetCountryFlagResourceId(Activity, countryCode), w: 0, h: 0);
            }

            if (_flag3ImageView != null)
            {
                var countryCode = "BD";
                _flag3ImageView?.SetImageResourceEx(Activity, ResourceHelpers.GetCountryFlagResourceId(Activity, countryCode), w: 0, h: 0);
            }
        }
    }
}
