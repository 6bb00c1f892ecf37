/*
 * Shows a recent-transfers card backed by the view model's History list. At setup the recycler
 * view gets a linear layout manager; each History change then builds a new
 * MoneyTransferHistoryAdapter and recomputes visibility, while HasError and IsBusy changes only
 * recompute visibility. Visibility rules: the success layout shows when there is history, the
 * view-all button shows from three items upward, and the error layout holds either a spinner or a
 * try-again button. Both buttons start view-model async commands without awaiting them, and
 * Cleanup drops every control reference before the base cleanup.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.ViewModels;
using BelteZo.Base.Utilities;
using BelteZo.Base.Commands;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Droid.Core.MoneyTransfer;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Models.Consts;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.Dashboard.Cards.MoneyTransfer
{
	public class RecentTransferCardFragment : FragmentBase<RecentTransfersCardViewModel>
	{
        TextView _titleTextView;
        RecyclerView _transfersRecycleView;
        OffsetDecorator _offsetDecorator;
        ButtonWithSpinner _tryAgainButton;
        ProgressBar _spinnerProgress;
        ButtonWithSpinner _viewAllButton;
        ConstraintLayout _successLayout;
        ConstraintLayout _errorLayout;

        protected override int LayoutId => Resource.Layout.FragmentRecentTransfer;

        public RecentTransferCardFragment()
		{
		}

        /// <summary>
        /// Resetting _offsetDecorator along with the views lets UpdateRecentTransfers add a
        /// decorator to whichever recycler view is found next.
        /// </summary>
        public override void Cleanup()
        {
            _titleTextView = null;
            _transfersRecycleView = null;
            _viewAllButton = null;
            _offsetDecorator = null;
            _tryAgainButton = null;
            _spinnerProgress = null;
            _successLayout = null;
            _errorLayout = null;

            base.Cleanup();
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _titleTextView = view.FindViewById<TextView>(Resource.Id.recent_transfer_title_text_view);
            _transfersRecycleView = view.FindViewById<RecyclerView>(Resource.Id.transfers_recycle_view);
            _viewAllButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.view_all_button);
            _successLayout = view.FindViewById<ConstraintLayout>(Resource.Id.success_layout);
            _errorLayout = view.FindViewById<ConstraintLayout>(Resource.Id.error_layout);
            _tryAgainButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.try_again_button);
            _spinnerProgress = view.FindViewById<ElriFen>(Resource.Id.spinner_progress);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            UIHelpers.SetText(_titleTextView, LocalizationHelpers.GetString("Recent_Transfers"));
            UIHelpers.SetText(_viewAllButton, LocalizationHelpers.GetString("View_All"));
            _viewAllButton.SetLeftDrawable(Resource.Drawable.wallet_icon);

            UIHelpers.SetText(_tryAgainButton, LocalizationHelpers.GetString("CTA_TryAgain"));
            _tryAgainButton.SetLeftDrawable(Resource.Drawable.try_again_icon);

            SetupHistoryRecyclerView();
        }

        /// <summary>
        /// Applies visibility and rebuilds the list from whatever History the view model holds at
        /// bind time.
        /// </summary>
        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            SetViewsVisibility();
            UpdateRecentTransfers();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                // A History change needs both steps because the item count drives visibility as
                // well as the list contents.
                case nameof(ViewModel.History):
                    SetViewsVisibility();
                    UpdateRecentTransfers();
                    break;
                case nameof(ViewModel.HasError):
                case nameof(LifeCycleViewModelBase.IsBusy):
                    SetViewsVisibility();
                    break;
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            if (_viewAllButton != null)
                _viewAllButton.Click += ViewAllLinearLayourOnClick;

            if (_tryAgainButton != null)
                _tryAgainButton.Click += TryAgainButtonOnClick;
        }

        protected override void UnsubscribeFromViewEvents()
        {
            base.UnsubscribeFromViewEvents();

            if (_viewAllButton != null)
                _viewAllButton.Click -= ViewAllLinearLayourOnClick;

            if (_tryAgainButton != null)
                _tryAgainButton.Click -= TryAgainButtonOnClick;
        }

        void ViewAllLinearLayourOnClick(object sender, EventArgs e)
        {
            if (ViewModel?.ViewAllHistoryAsyncCommand is IAsyncCommand command)
                TaskUtilities.FireAndForgetSafeAsync(command.ExecuteAsync(),ViewModel?.ErrorHandler);
        }

        void TryAgainButtonOnClick(object sender, EventArgs e)
        {
            if (ViewModel?.TryAgainAsyncCommand is IAsyncCommand command)
                TaskUtilities.FireAndForgetSafeAsync(command.ExecuteAsync(), ViewModel?.ErrorHandler);
        }

        void SetViewsVisibility()
        {
            // Worked case, not busy and no error: 2 items shows the success layout but hides
            // view-all; 3 items shows both; 0 items or no view model keeps the success layout
            // hidden.
            var historyCount = ViewModel?.History?.Count ?? 0;
            var isBusy = ViewModel?.IsBusy ?? false;
            // A null view model counts as an error, so the error layout with its try-again button
            // shows.
            var hasError = ViewModel?.HasError ?? true;

            UIHelpers.SetVisible(_successLayout, !hasError && !isBusy && historyCount > 0);
            UIHelpers.SetVisible(_viewAllButton, !hasError && !isBusy && historyCount >= 3);

            SetIsBusy();
        }

        void UpdateRecentTransfers()
        {
            if (_transfersRecycleView == null)
                return;

            // A fresh adapter is built on each call and given History, the view-transfer-details
            // command and the Dashboard destination.
            var adapter = new MoneyTransferHistoryAdapter(Activity);
            adapter.SetData(ViewModel?.History, ViewModel?.ViewTransferDetailsAsyncCommand, MoneyTransferDestination.Dashboard);
            _transfersRecycleView?.SetAdapter(adapter);

            // The decorator is added once and remembered; adding it on each refresh would stack
            // another offset on every call.
            if (_offsetDecorator == null)
            {
                _offsetDecorator = new OffsetDecorator(Activity, 3);
                _transfersRecycleView.AddItemDecoration(_offsetDecorator);
            }
        }

        /// <summary>
        /// Error layout shows when in error or busy, the spinner only when busy without error, and
        /// try-again only when in error and idle.
        /// </summary>
        void SetIsBusy()
        {
            var isBusy = ViewModel?.IsBusy ?? false;
            var hasError = ViewModel?.HasError ?? true;

            if (_errorLayout != null)
                UIHelpers.SetVisible(_errorLayout, hasError || isBusy);
            if (_spinnerProgress != null)
                UIHelpers.SetVisible(_spinnerProgress, !hasError && isBusy);
            if (_tryAgainButton != null)
                UIHelpers.SetVisible(_tryAgainButton, hasError && !isBusy);
        }

        /// <summary>
        /// Only the layout manager is set here; the adapter arrives later through
        /// UpdateRecentTransfers.
        /// </summary>
        void SetupHistoryRecyclerView()
        {
            var layoutManager = new LinearLayoutManager(Context);
            _transfersRecycleView?.SetLayoutManager(layoutManager);
        }
    }
}
