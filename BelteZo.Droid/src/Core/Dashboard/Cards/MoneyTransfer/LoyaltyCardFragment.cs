/*
 * Shows a loyalty card whose content depends on the view model's busy and error flags. Controls
 * are found and set up once; then UpdateViews recomputes which of the loyalty view, error layout,
 * spinner and try-again button are visible whenever bindings refresh or LoyaltyDetails, HasError
 * or IsBusy change. The try-again button starts the view model's TryAgainAsyncCommand without
 * awaiting it and routes failures to the view model's ErrorHandler. The click handler is attached
 * and detached in the matching subscribe and unsubscribe overrides.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using BelteZo.Base.ViewModels;
using BelteZo.Base.Utilities;
using BelteZo.Base.Commands;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.Dashboard.Cards.MoneyTransfer
{
	public class LoyaltyCardFragment : FragmentBase<LoyaltyCardViewModel>
	{
        LoyaltyView _loyaltyView;
        ConstraintLayout _errorLayout;
        ButtonWithSpinner _tryAgainButton;
        ProgressBar _spinnerProgress;

        protected override int LayoutId => Resource.Layout.FragmentLoyalty;

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _loyaltyView = view.FindViewById<LoyaltyView>(Resource.Id.loyalty_view);
            _errorLayout = view.FindViewById<ConstraintLayout>(Resource.Id.error_layout);
            _tryAgainButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.try_again_button);
            _spinnerProgress = view.FindViewById<ElriFen>(Resource.Id.spinner_progress);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            _loyaltyView?.Setup();
            UIHelpers.SetText(_tryAgainButton, LocalizationHelpers.GetString("CTA_TryAgain"));
            _tryAgainButton.SetLeftDrawable(Resource.Drawable.try_again_icon);
        }

        /// <summary>
        /// Runs the same refresh as a property change, so the state right after binding matches
        /// what later notifications produce.
        /// </summary>
        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            UpdateViews();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(ViewModel.LoyaltyDetails):
                case nameof(ViewModel.HasError):
                case nameof(LifeCycleViewModelBase.IsBusy):
                    UpdateViews();
                    break;
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            if (_tryAgainButton != null)
                _tryAgainButton.Click += TryAgainButtonOnClick;
        }

        protected override void UnsubscribeFromViewEvents()
        {
            base.UnsubscribeFromViewEvents();

            if (_tryAgainButton != null)
                _tryAgainButton.Click -= TryAgainButtonOnClick;
        }

        /// <summary>
        /// Runs only when the view model exposes an IAsyncCommand; the task is started and not
        /// awaited, so the click returns at once.
        /// </summary>
        void TryAgainButtonOnClick(object sender, EventArgs e)
        {
            if (ViewModel?.TryAgainAsyncCommand is IAsyncCommand command)
                TaskUtilities.FireAndForgetSafeAsync(command.ExecuteAsync(), ViewModel?.ErrorHandler);
        }

        void UpdateViews()
        {
            // With no view model, isBusy defaults to false and hasError to true, which shows the
            // error layout with only the try-again button.
            var isBusy = ViewModel?.IsBusy ?? false;
            var hasError = ViewModel?.HasError ?? true;

            if (_errorLayout != null)
                UIHelpers.SetVisible(_errorLayout, hasError || isBusy);
            if (_spinnerProgress != null)
                UIHelpers.SetVisible(_spinnerProgress, !hasError && isBusy);
            if (_tryAgainButton != null)
                UIHelpers.SetVisible(_tryAgainButton, hasError && !isBusy);

            // Worked cases: hasError false and isBusy true shows the error layout holding just the
            // spinner; both true shows the error layout with neither spinner nor button; both
            // false hides the error layout and shows the loyalty view.
            var loyaltyViewVisible = !hasError && !isBusy;
            if (_loyaltyView != null)
                UIHelpers.SetVisible(_loyaltyView, loyaltyViewVisible);

            // Progress is pushed only while the loyalty view is visible, so LoyaltyDetails is not
            // applied while loading or in error.
            if (loyaltyViewVisible)
                _loyaltyView?.SetProgress(ViewModel?.LoyaltyDetails);
        }
    }
}
