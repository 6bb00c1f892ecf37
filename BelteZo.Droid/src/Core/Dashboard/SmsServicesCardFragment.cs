/*
 * Shows a dashboard card for an SMS subscription bound to a SmsServicesCardViewModel. Static
 * labels, example messages and a date line are set once, while the fee, active label and feature
 * list are rebuilt from ViewModel.Subscription. UpdateSubscription is the single refresh path, run
 * from UpdateBindings and whenever a "Subscription" property change arrives; it builds a fresh
 * SmsServicesAlertsAdapter for the features, then formats the fee. The subscribe and more-options
 * buttons start view model commands without awaiting them, sending failures to the view model's
 * ErrorHandler.
 */
using System;
using Android.Content.Res;
using Android.Views;
using System.Linq;
using AndroidX.RecyclerView.Widget;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Base.Commands;
using BelteZo.Localization;
using Android.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Droid.Base;
using BelteZo.Models.Api.Subscriptions;
using View = Android.Views.View;
using BelteZo.Base.Services;
using BelteZo.Base.Services.Helpers;

namespace BelteZo.Droid.Core.Dashboard
{
    public class SmsServicesCardFragment : FragmentBase<SmsServicesCardViewModel>
    {
        private ButtonWithSpinner _subscribeButton;
        private TextView _dateTextView;
        private NestedRecyclerView _featuresRecyclerView;
        /// <summary>
        /// Replaced with a new instance on each UpdateFeatures call rather than updated in place.
        /// </summary>
        private SmsServicesAlertsAdapter _smsServicesAlertsAdapter;
        private ButtonWithSpinner _moreOptionsButton;
        private TextView _topMessageTextView;
        private TextView _bottomMessageTextView;
        private TextView _descriptionTextView;
        private TextView _feeTextView;
        private TextView _activeTextView;

        protected override int LayoutId => Resource.Layout.sms_services_card_fragment;

        public SmsServicesCardFragment()
        {
        }

        /// <summary>
        /// Lets the recycler view run its own Cleanup before dropping the reference, then nulls the
        /// other views and calls the base last.
        /// </summary>
        public override void Cleanup()
        {
            _subscribeButton = null;
            _dateTextView = null;
            _featuresRecyclerView?.Cleanup();
            _featuresRecyclerView = null;
            _descriptionTextView = null;
            _moreOptionsButton = null;
            _topMessageTextView = null;
            _bottomMessageTextView = null;
            _feeTextView = null;
            _activeTextView = null;

            base.Cleanup();
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _subscribeButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.subscribeButton);

            // The recycler view has id alertsRecyclerView but holds the subscription features.
            _featuresRecyclerView = view.FindViewById<NestedRecyclerView>(Resource.Id.alertsRecyclerView);

            _dateTextView = view.FindViewById<TextView>(Resource.Id.dateTextView);

            _moreOptionsButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.moreOptionsButton);

            _topMessageTextView = view.FindViewById<TextView>(Resource.Id.topMessageTextView);

            _bottomMessageTextView = view.FindViewById<TextView>(Resource.Id.bottomMessageTextView);

            _descriptionTextView = view.FindViewById<TextView>(Resource.Id.descriptionTextView);

            _feeTextView = view.FindViewById<TextView>(Resource.Id.feeTextView);

            _activeTextView = view.FindViewById<TextView>(Resource.Id.activeTextView);
        }

        /// <summary>
        /// The null-conditional calls let the card work with a layout lacking any of these text
        /// views; the recycler setup and date text also return early when their views are missing.
        /// </summary>
        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            _subscribeButton?.SetText(LocalizationHelpers.GetString("CTA_Subscribe"));

            _moreOptionsButton?.SetText(LocalizationHelpers.GetString("SmsService_MoreOptions"));

            _topMessageTextView?.SetText(LocalizationHelpers.GetString("SmsService_ExampleTop"));

            _bottomMessageTextView?.SetText(LocalizationHelpers.GetString("SmsService_ExampleBottom"));

            _descriptionTextView?.SetText(LocalizationHelpers.GetString("SmsService_CenterTitle"));

            _activeTextView?.SetText(LocalizationHelpers.GetString("Subscription_Active"));

            SetupAlertsRecyclerView();

            SetupDateTextView();
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            UpdateSubscription();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            _subscribeButton.BindClick(SubscribeClick);

            _moreOptionsButton.BindClick(MoreOptionsButtonClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _subscribeButton.UnbindClick(SubscribeClick);

            _moreOptionsButton.UnbindClick(MoreOptionsButtonClick);

            base.UnsubscribeFromViewEvents();
        }

        /// <summary>
        /// Only the "Subscription" name triggers a refresh; other names go no further than the
        /// base.
        /// </summary>
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            if (propertyName.EqualsCI("Subscription"))
            {
                UpdateSubscription();

                return;
            }
        }

        /// <summary>
        /// With no subscription the fee becomes 0 and the iteration text empty, so the view shows
        /// "AED 0" and an empty second line; for Fee 25 and FeeIteration "monthly" it shows "AED
        /// 25" above "monthly" at sizes 20 and 14.
        /// </summary>
        private void UpdateFee()
        {
            if (_feeTextView == null)
            {
                return;
            }

            decimal fee = ViewModel?.Subscription?.Fee ?? 0;
            string feeIteration = ViewModel?.Subscription?.FeeIteration ?? string.Empty;
            var subscriptionFee = SpannableHelpers.GetFormattedText(Activity, Resource.Font.GilroyMedium, $"AED {fee}", Resource.Color.colorFontPrimary, 20, false);
            var subscriptionText = SpannableHelpers.GetFormattedText(Activity, Resource.Font.PoppinsMedium, feeIteration, Resource.Color.colorFontPrimary, 14, false);

            _feeTextView.TextFormatted = SpannableHelpers.Concat(subscriptionFee, SpannableHelpers.NewLineCharSequence(), subscriptionText);
            // The active text is visible only when IsActive is exactly true; a null subscription
            // or view model hides it.
            _activeTextView?.SetVisible(ViewModel?.Subscription?.IsActive == true, setToInvisibleInsteadOfGone: false);
        }

        /// <summary>
        /// Adds an offset decoration of 8 and a vertical linear layout manager; each call adds one
        /// more decoration, and it is only called from SetupControls.
        /// </summary>
        private void SetupAlertsRecyclerView()
        {
            if (_featuresRecyclerView == null)
            {
                return;
            }

            _featuresRecyclerView.AddItemDecoration(new OffsetDecorator(Activity, 8));
            _featuresRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
        }

        /// <summary>
        /// Sets fixed day and time text in two styles at size 10, not taken from the view model.
        /// </summary>
        private void SetupDateTextView()
        {
            if (_dateTextView == null)
            {
                return;
            }

            var day = SpannableHelpers.GetFormattedText(Activity, Resource.Font.GilroyMedium, "Friday ", Resource.Color.colorBlack, 10, false);
            var date = SpannableHelpers.GetFormattedText(Activity, Resource.Font.PoppinsMedium, "12 October 12:35 PM", Resource.Color.colorBlack, 10, false);

            _dateTextView.TextFormatted = SpannableHelpers.Concat(day, date);
        }

        /// <summary>
        /// A null command does nothing; otherwise its task is handed to FireAndForgetSafeAsync with
        /// ErrorHandler instead of being awaited.
        /// </summary>
        private void SubscribeClick(object sender, EventArgs e)
        {
            IAsyncCommand command = ViewModel.SubscribeAsyncCommand;

            command?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        /// <summary>
        /// Builds a new adapter, gives it the current Features list, which is null when there is no
        /// subscription, and attaches it, so the list is rebuilt from scratch on every subscription
        /// change.
        /// </summary>
        private void UpdateFeatures()
        {
            if (_featuresRecyclerView != null)
            {
                _smsServicesAlertsAdapter = new SmsServicesAlertsAdapter(Activity);
                _smsServicesAlertsAdapter.SetData(ViewModel?.Subscription?.Features);

                _featuresRecyclerView.SetAdapter(_smsServicesAlertsAdapter);
            }
        }

        /// <summary>
        /// Unlike SubscribeClick, every step is null-conditional, so a missing view model or
        /// command does nothing.
        /// </summary>
        private void MoreOptionsButtonClick(object sender, EventArgs e)
        {
            ViewModel?.ManageSubscriptionsAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        /// <summary>
        /// Features first, then fee and active label; the two steps touch separate views, so their
        /// order does not change the result.
        /// </summary>
        private void UpdateSubscription()
        {
            UpdateFeatures();

            UpdateFee();
        }
    }
}
