/*
 * Lists the available subscriptions. SetupControls presets and hides the error text, hides the
 * progress bar, and prepares the RecyclerView with two item decorations and a linear layout. After
 * that, view model changes drive the screen: Subscriptions rebuilds the adapter with
 * SelectSubscriptionAsyncCommand as the row click, IsBusy toggles the progress bar and re-checks
 * the error, and HasError shows the error text only while not busy. UpdateBindings rebuilds the
 * list as well.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using BelteZo.Core.Modules.Subscriptions;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using AndroidX.RecyclerView.Widget;

namespace BelteZo.Droid.Core.Subscriptions
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SubscriptionsActivity : ActivityBase<SubscriptionsViewModel>
    {
        protected override int LayoutId => Resource.Layout.subscriptions_screen;
        protected override int StatusBarColorResourceId => Resource.Color.n_purple;
        protected override string MainMenuItem => "/home";
        
        private ElriFen _progressBar;
        private RecyclerView _subscriptionsRecyclerView;
        private SubscriptionsAdapter _subscriptionsAdapter;
        private TextView _errorTextView;
        private OffsetDecorator _itemDecorator;
        private MainMenuBottomOffsetDecorator _scrollDecorator;

        public SubscriptionsActivity()
        {
        }
        /// <summary>
        /// Constructor Xamarin.Android uses when it wraps an existing Java activity instance.
        /// </summary>
        public SubscriptionsActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        protected override void FindControls()
        {
            base.FindControls();
            _subscriptionsRecyclerView = FindViewById<RecyclerView>(Resource.Id.subscriptionsRecyclerView);
            _progressBar = FindViewById<ElriFen>(Resource.Id.subscriptionsProgressBar);
            _errorTextView = FindViewById<TextView>(Resource.Id.errorTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            // A generic error text is preset here. SetHasError replaces it with the view model's
            // message once an error is reported.
            _errorTextView.SetText(BelteZo.Localization.LocalizationHelpers.GetError("Generic", true));
            _errorTextView.SetVisible(false);
            _progressBar?.Show(false);
            SetupSubscriptionsRecyclerView();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            switch (propertyName)
            {
                case nameof(ViewModel.Subscriptions):
                    UpdateSubscriptions();
                    break;
                case nameof(ViewModel.IsBusy):
                    SetIsBusy();
                    break;
                case nameof(ViewModel.HasError):
                    SetHasError();
                    break;
            }
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            UpdateSubscriptions();
        }

        /// <summary>
        /// Drops the list, adapter and progress references before base cleanup.
        /// </summary>
        protected override void Cleanup()
        {
            _subscriptionsRecyclerView = null;
            _subscriptionsAdapter = null;
            _progressBar = null;
            base.Cleanup();
        }

        private void SetupSubscriptionsRecyclerView()
        {
            if (_subscriptionsRecyclerView == null) return;

            // Each decoration is created and added only once, so running setup again does not
            // stack extra offsets.
            if (_itemDecorator == null)
            {
                _itemDecorator = new OffsetDecorator(this, 6);
                _subscriptionsRecyclerView.AddItemDecoration(_itemDecorator);

            }
            if (_scrollDecorator == null)
            {
                _scrollDecorator = new MainMenuBottomOffsetDecorator(this);
                _subscriptionsRecyclerView.AddItemDecoration(_scrollDecorator);
            }

            _subscriptionsRecyclerView.SetLayoutManager(new LinearLayoutManager(this));
        }

        /// <summary>
        /// A fresh adapter is built on each update and given the current list and click command,
        /// replacing the previous rows entirely.
        /// </summary>
        private void UpdateSubscriptions()
        {
            if (_subscriptionsRecyclerView == null) return;
            _subscriptionsAdapter = new SubscriptionsAdapter(this);
            _subscriptionsAdapter.SetData(ViewModel?.Subscriptions,ViewModel?.SelectSubscriptionAsyncCommand);
            _subscriptionsRecyclerView.SetAdapter(_subscriptionsAdapter);
        }

        /// <summary>
        /// Shows the error only when HasError is true and IsBusy is false, using ErrorMessage
        /// unless it is null or whitespace, and the generic error text otherwise. For example,
        /// HasError true while IsBusy is true keeps the text hidden until busy ends.
        /// </summary>
        private void SetHasError()
        {
            var hasError = ViewModel?.HasError ?? false;
            var isBusy = ViewModel?.IsBusy ?? false;
            var errorMessage = !string.IsNullOrWhiteSpace(ViewModel?.ErrorMessage)? ViewModel?.ErrorMessage: BelteZo.Localization.Errors.Generic;
            _errorTextView?.SetText(errorMessage);
            _errorTextView?.SetVisible(hasError && !isBusy);
        }

        /// <summary>
        /// Calls SetHasError so that the end of a busy period can reveal an error that was held
        /// back while loading.
        /// </summary>
        private void SetIsBusy()
        {
            var isBusy = ViewModel?.IsBusy ?? false;
            _progressBar?.SetVisible(isBusy);
            SetHasError();
        }
    }
}
