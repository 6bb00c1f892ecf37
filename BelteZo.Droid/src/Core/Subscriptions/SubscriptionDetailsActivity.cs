/*
 * Shows one subscription's details: icon, title, description, fee, features and the user's phone
 * number, plus subscribe and unsubscribe actions. UpdateBindings refreshes the subscription and
 * phone number together, and OnViewModelPropertyChanged refreshes only the part whose property
 * changed. Subscribing and unsubscribing both go through one view-model command, with true or
 * false as its argument. Busy and unsubscribing states drive two separate progress indicators.
 * Cleanup releases the features list and drops view references before the base cleanup runs.
 */
using System.Linq;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Core.Modules.Subscriptions;
using BelteZo.Core.Services;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Api.Subscriptions;
using System.Collections.Generic;

namespace BelteZo.Droid.Core.Subscriptions
{
	using Android.App;
	using Android.Content.PM;
	using Android.OS;
	using Android.Views;
	using Android.Widget;
	using System;
	using BelteZo.Base.Utilities;
	using BelteZo.Base.ViewModels;
	using BelteZo.Core.Helpers;

	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SubscriptionDetailsActivity : ActivityBase<SubscriptionDetailsViewModel>
    {
		#region Fields

		private AppCompatImageView _imageView;
		private TextView _titleTextView;
        private TextView _descriptionTextView;
        private TextView _activeTextView;
        private TextView _feeTextView;
        private TextView _footerTextView;

        private TextView _phoneNumberTitleTextView;
        private TextView _phoneNumberTextView;

        private ButtonWithSpinner _isActiveInParentButton;
        private NestedRecyclerView _featuresRecyclerView;
        /// <summary>
        /// Rebuilt on every SetFeatures call instead of having its data updated.
        /// </summary>
        private SubscriptionFeaturesAdapter _featuresAdapter;

        /// <summary>
        /// Shown only while IsUnsubscribing is true.
        /// </summary>
        private ElriFen _unsubscribeProgressBar;
        /// <summary>
        /// Follows IsBusy, together with the subscribe button's own spinner.
        /// </summary>
        private ElriFen _progressBar;

		private ButtonWithSpinner _subscribeButton;
		private ButtonWithSpinner _unsubscribeButton;

		#endregion

		#region Properties

		protected override int LayoutId => Resource.Layout.Screen_SubscriptionDetails;

		protected override int StatusBarColorResourceId => Resource.Color.colorWhite;

		protected override string MainMenuItem => "/home";

		#endregion

		#region Constructors

		public SubscriptionDetailsActivity()
        {
        }

        /// <summary>
        /// The handle-and-ownership constructor lets the Android runtime create a managed wrapper
        /// for an existing Java activity instance.
        /// </summary>
        public SubscriptionDetailsActivity(nint handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// The recycler's own Cleanup runs before its reference is dropped, and base.Cleanup runs
        /// last, after this class's references are released.
        /// </summary>
        protected override void Cleanup()
        {
	        _imageView = null;
            _titleTextView = null;
            _descriptionTextView = null;
            _activeTextView = null;
            _feeTextView = null;
            _footerTextView = null;

            _featuresRecyclerView.Cleanup();
            _featuresRecyclerView = null;
            _featuresAdapter = null;
            _subscribeButton = null;
			_unsubscribeButton = null;
            
            base.Cleanup();            
        }
        
        protected override void FindControls()
        {
	        base.FindControls();

			_imageView = FindViewById<AppCompatImageView>(Resource.Id.subscriptionDetails_imageView);

			_titleTextView = FindViewById<TextView>(Resource.Id.subscriptionDetails_titleTextView);
	        _descriptionTextView = FindViewById<TextView>(Resource.Id.subscriptionDetails_descriptionTextView);
	        _activeTextView = FindViewById<TextView>(Resource.Id.activeText);
	        _feeTextView = FindViewById<TextView>(Resource.Id.subscriptionDetails_feeTextView);
	        _featuresRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.features_RecyclerView);
	        _subscribeButton = FindViewById<ButtonWithSpinner>(Resource.Id.login_Button);
			_unsubscribeButton = FindViewById<ButtonWithSpinner>(Resource.Id.unsubscribe_Button);
			_footerTextView = FindViewById<TextView>(Resource.Id.subscriptionDetails_footerTextView);

			_phoneNumberTextView = FindViewById<TextView>(Resource.Id.subscriptionDetails_phoneNumberTextView);
			_phoneNumberTitleTextView = FindViewById<TextView>(Resource.Id.subscriptionDetails_phoneNumberTitleTextView);

			_isActiveInParentButton = FindViewById<ButtonWithSpinner>(Resource.Id.alreadySubscribedInParent_Button);

			_unsubscribeProgressBar = FindViewById<ElriFen>(Resource.Id.messageStatusProgress);
			_progressBar = FindViewById<ElriFen>(Resource.Id.login_progressImageView);
        }

        protected override void SetupControls()
        {
	        base.SetupControls();
			
			// Set once; SetFeatures only swaps adapters and relies on this layout manager already
			// being present.
			_featuresRecyclerView?.SetLayoutManager(new LinearLayoutManager(this));

			UIHelpers.SetText(_phoneNumberTitleTextView, LocalizationHelpers.GetString("SubscriptionDetails_MobileNumber"));
			
			UIHelpers.SetText(_isActiveInParentButton, LocalizationHelpers.GetString("SubscriptionDetails_AlreadySubscribedToSecurityAlerts"));
			UIHelpers.SetText(_activeTextView, LocalizationHelpers.GetString("Subscription_Active"));
			UIHelpers.SetText(_isActiveInParentButton, LocalizationHelpers.GetString("ActiveInSecurityAlerts"));
			UIHelpers.SetText(_footerTextView, LocalizationHelpers.GetString("Subscriptions_CancelInstructions"));

			UIHelpers.SetText(_unsubscribeButton, LocalizationHelpers.GetString("CTA_Unsubscribe"));

			// The subscribe button starts out not busy until IsBusy changes.
			_subscribeButton.SetIsBusy(false);

			if (_unsubscribeProgressBar != null)
				UIHelpers.SetVisible(_unsubscribeProgressBar, false, false);
		}

        protected override void SubscribeToViewEvents()
        {
	        base.SubscribeToViewEvents();

			UIHelpers.BindClick(_subscribeButton, SubscribeClick);
			UIHelpers.BindClick(_unsubscribeButton, UnsubscribeClick);
		}

		protected override void UnsubscribeFromViewEvents()
		{
			UIHelpers.UnbindClick(_subscribeButton, SubscribeClick);
			UIHelpers.UnbindClick(_unsubscribeButton, UnsubscribeClick);

			base.UnsubscribeFromViewEvents();
		}

        /// <summary>
        /// Refreshes the subscription and phone number together, whereas the property-change
        /// handler refreshes them one at a time.
        /// </summary>
        protected override void UpdateBindings()
        {
	        base.UpdateBindings();
			
			UpdateSubscription();
			UpdatePhoneNumber();
		}
        
		#endregion

		#region Event Handlers

		protected override void OnViewModelPropertyChanged(string propertyName)
	    {
			base.OnViewModelPropertyChanged(propertyName);

		    switch (propertyName)
		    {
			    case nameof(SubscriptionDetailsViewModel.Subscription):
				    UpdateSubscription();
				    break;
			    case nameof(SubscriptionDetailsViewModel.IsBusy):
				    UpdateProgressBar();
				    break;
			    case nameof(SubscriptionDetailsViewModel.UserPhoneNumber):
				    UpdatePhoneNumber();
				    break;
			    case nameof(SubscriptionDetailsViewModel.IsUnsubscribing):
				    if (_unsubscribeProgressBar != null)
					    UIHelpers.SetVisible(_unsubscribeProgressBar, ViewModel?.IsUnsubscribing ?? false, false);
				    break;
		    }
	    }
        
        private void UpdateProgressBar()
		{
			_subscribeButton?.SetIsBusy(ViewModel?.IsBusy);
			if (_progressBar != null)
				UIHelpers.SetVisible(_progressBar, ViewModel.IsBusy, false);
		}

		/// <summary>
		/// With a null subscription, every flag is false, so all buttons and status texts are
		/// hidden and the fee shows 0. Active in the parent shows the parent button and active
		/// text. Active alone shows the active text and unsubscribe. Neither flag shows subscribe
		/// and the cancel-instructions footer.
		/// </summary>
		private void UpdateSubscription()
		{
			var subscription = ViewModel?.Subscription;
			var isActive = subscription?.IsActive ?? false;
			var isActiveInParent = subscription?.IsActiveInParent ?? false;
			var canUpgradeFromChild = subscription?.CanUpgradeFromChild ?? false;

			if (_imageView != null)
				_imageView.SetImageResourceEx(this, SubscriptionHelpers.GetIconFromCode(subscription?.Code), 0);

			UIHelpers.SetText(_titleTextView, subscription?.Title);
			UIHelpers.SetText(_descriptionTextView, subscription?.FullDescription);

			// A null subscription gives a zero fee and a null iteration.
			SetFee( subscription?.Fee ?? decimal.Zero, subscription?.FeeIteration);
			SetFeatures(subscription?.Features);

			UIHelpers.SetVisible(_isActiveInParentButton, isActiveInParent, false);
			if (_activeTextView != null)
				UIHelpers.SetVisible(_activeTextView, subscription != null && (isActive || isActiveInParent), false);
			if (_footerTextView != null)
				UIHelpers.SetVisible(_footerTextView, subscription != null && !isActive && !isActiveInParent, false);
			UIHelpers.SetVisible(_subscribeButton, subscription != null && !isActive && !isActiveInParent, false);
			// When the subscription can be upgraded from a child subscription, the subscribe
			// button is labeled as an upgrade; otherwise it reads as a plain subscribe.
			UIHelpers.SetText(_subscribeButton, canUpgradeFromChild ? LocalizationHelpers.GetString("UpgradeToSecurityAlerts") : LocalizationHelpers.GetString("CTA_Subscribe"));
			UIHelpers.SetVisible(_unsubscribeButton, subscription != null && isActive && !isActiveInParent, false);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Builds two styled parts and joins them with a newline. For example, a fee of 25 becomes
		/// "AED 25" in the Price resource at size 20, and the iteration follows on the next line at
		/// size 14, both in Chambray.
		/// </summary>
		private void SetFee(decimal fee, string iteration)
		{
			if (_feeTextView == null)
				return;

			var feeWithCurrencyText = SpannableHelpers.GetFormattedText(this, Resource.String.Price, $"AED {fee}", Resource.Color.colorChambray, 20);
			var iterationText = SpannableHelpers.GetFormattedText(this, Resource.String.Iteration, iteration, Resource.Color.colorChambray, 14);

			_feeTextView.TextFormatted = SpannableHelpers.Concat(feeWithCurrencyText, SpannableHelpers.NewLineCharSequence(), iterationText);
		}

		/// <summary>
		/// A null list goes to the new adapter unchanged.
		/// </summary>
		private void SetFeatures(IReadOnlyList<SubscriptionFeature> features)
		{
			if (_featuresRecyclerView == null)
				return;

			_featuresAdapter = new SubscriptionFeaturesAdapter(this);
			_featuresAdapter.SetData(features);

			_featuresRecyclerView.SetAdapter(_featuresAdapter);
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Sends false to the same command that subscribing uses, and does not await it.
		/// </summary>
		private void UnsubscribeClick(object sender, EventArgs e)
		{
			ViewModel?.SubscribeAsyncCommand?.ExecuteAsync(false).FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
		}

		private void SubscribeClick(object sender, EventArgs e)
		{
			ViewModel?.SubscribeAsyncCommand?.ExecuteAsync(true).FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
		}
		
		#endregion

		/// <summary>
		/// Both the title and the number are hidden when the formatted number is null, empty or
		/// whitespace.
		/// </summary>
		private void UpdatePhoneNumber()
		{
			var phoneNumber = ViewModel?.UserPhoneNumber;
			var phoneNumberFormatted = StringsHelpers.FormatUserPhoneNumberForDisplay(phoneNumber);

			UIHelpers.SetVisible(_phoneNumberTitleTextView, !string.IsNullOrWhiteSpace(phoneNumberFormatted), false);
			UIHelpers.SetVisible(_phoneNumberTextView, !string.IsNullOrWhiteSpace(phoneNumberFormatted), false);
			UIHelpers.SetText(_phoneNumberTextView, phoneNumberFormatted);
		}
	}
}
