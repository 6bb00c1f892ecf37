/*
 * Drives the dashboard's card-balance card. It looks up its views once, then repaints them from
 * the CardBalanceCardViewModel on a bindings refresh, a busy-state change or a change to a watched
 * view-model property. Three updaters usually run together: UpdateBalance picks the available or
 * unavailable layout and fills the unavailable message by card status, UpdateCTA decides whether
 * the action button shows and spins, and UpdateTryAgain drives the error panel and progress
 * indicator. UpdateLatestTransactions fills the recent-transactions list. Button clicks start
 * view-model commands without awaiting them and send failures to the view model's error handler.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.ProgressIndicator;
using Java.Lang;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Api;
using IOnClickListener = Android.Views.View.IOnClickListener;

namespace BelteZo.Droid.Core.Dashboard
{
    public class BalanceCardFragment : FragmentBase<CardBalanceCardViewModel>
    {
        #region Fields

        /// <summary>
        /// Shown when transactions can be displayed, while its sibling shows when they cannot.
        /// UpdateBalance hides both while busy or after an error, so at most one is visible at a
        /// time.
        /// </summary>
        private LinearLayout _balanceAvailableRootLayout;
        private LinearLayout _balanceUnavailableRootLayout;

        private AppCompatImageView _balanceUnavailableImageView;
        private TextView _balanceUnavailableTitleTextView;
        private TextView _balanceUnavailableDescriptionTextView;
        private ButtonWithSpinner _balanceUnavailableButton;

        /// <summary>
        /// Replaced by a new instance on every UpdateLatestTransactions call that can display
        /// transactions, instead of being refilled.
        /// </summary>
        private TransactionsAdapter _transactionsAdapter;
        private NestedRecyclerView _mostRecentTransactionsRecyclerView;
        private TextView _noTransactionsTextView;
        private ButtonWithSpinner _viewAllTransactionButton;
        /// <summary>
        /// Error panel, driven together with the retry button and progress indicator below by
        /// UpdateTryAgain.
        /// </summary>
        private LinearLayout _balanceCardErrorRootLayout;
        private ButtonWithSpinner _tryAgainButton;
        private ElriFen _progressBar;

        /// <summary>
        /// Each flag reads false when no view model is attached, so the updaters can run before
        /// binding without throwing.
        /// </summary>
        private bool IsBusy => ViewModel?.IsBusy ?? false;
        private bool HasCardBalanceError => ViewModel?.HasCardBalanceError ?? false;
        private bool HasTransactionsError => ViewModel?.HasTransactionsError ?? false;

        #endregion

        #region Override methods

        protected override int LayoutId => Resource.Layout.FragmentBalanceCard;

        /// <summary>
        /// Drops every view reference held in the fields above, then lets the base class finish its
        /// own cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _balanceUnavailableButton = null;
            _balanceAvailableRootLayout = null;
            _balanceUnavailableRootLayout = null;

            _transactionsAdapter = null;
            _mostRecentTransactionsRecyclerView = null;
            _viewAllTransactionButton = null;
            _balanceUnavailableImageView = null;
            _balanceUnavailableTitleTextView = null;
            _balanceUnavailableDescriptionTextView = null;
            _noTransactionsTextView = null;
            _balanceCardErrorRootLayout = null;
            _tryAgainButton = null;
            _progressBar = null;

            base.Cleanup();
        }

        /// <summary>
        /// FindViewById returns null for an id the inflated layout lacks, which is why most later
        /// uses go through null-conditional calls.
        /// </summary>
        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _balanceAvailableRootLayout = view.FindViewById<LinearLayout>(Resource.Id.cardBalanceAvailableRootLayout);
            _balanceUnavailableRootLayout = view.FindViewById<LinearLayout>(Resource.Id.cardBalanceUnavailableRootLayout);
            _balanceUnavailableImageView = view.FindViewById<AppCompatImageView>(Resource.Id.card_balance_unavailable_imageView);
            _balanceUnavailableTitleTextView = view.FindViewById<TextView>(Resource.Id.card_balance_unavailable_title_textView);
            _balanceUnavailableDescriptionTextView = view.FindViewById<TextView>(Resource.Id.card_balance_unavailable_description_textView);
            _balanceUnavailableButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.balanceUnavailableButton);

            _mostRecentTransactionsRecyclerView = view.FindViewById<NestedRecyclerView>(Resource.Id.mostRecentTransactionsRecyclerView);
            _noTransactionsTextView = view.FindViewById<TextView>(Resource.Id.card_balance_no_transactions_textView);
            _viewAllTransactionButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.viewAllTransactionButton);

            _balanceCardErrorRootLayout = view.FindViewById<LinearLayout>(Resource.Id.cardBalanceErrorRootLayout);
            _tryAgainButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.tryAgainButton);
            _progressBar = view.FindViewById<ElriFen>(Resource.Id.progress);
        }

        /// <summary>
        /// Gives the list its layout manager before any adapter is attached. The subscribe caption
        /// built here uses whatever CardBalanceDetails holds at this point, and UpdateBalance
        /// rebuilds it later.
        /// </summary>
        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            SetupLatestTransactionsRecyclerView();
            _viewAllTransactionButton?.SetText(LocalizationHelpers.GetString("ViewAllTransactions"));
            _viewAllTransactionButton.SetLeftDrawable(Resource.Drawable.card_transaction_receipt_icon);
            _noTransactionsTextView?.SetText(LocalizationHelpers.GetString("CardBalance_NoTransactions"));
            _tryAgainButton?.SetText(LocalizationHelpers.GetString("CTA_TryAgain"));
            _tryAgainButton?.SetLeftDrawable(Resource.Drawable.icon_reload);

            SetupSubscribeButton();
        }

        /// <summary>
        /// Full repaint: balance layouts, action button, error panel, then the transaction list.
        /// </summary>
        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            UpdateBalance();
            UpdateCTA();
            UpdateTryAgain();
            UpdateLatestTransactions();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            _balanceUnavailableButton?.BindClick(SubscribeClick);
            _viewAllTransactionButton?.BindClick(ViewAllTransactionsClick);
            _tryAgainButton?.BindClick(TryAgainButtonOnClick);
        }

        /// <summary>
        /// Detaches the same handlers that SubscribeToViewEvents attached, before the base class
        /// unsubscribes, which reverses the subscribe order.
        /// </summary>
        protected override void UnsubscribeFromViewEvents()
        {
            _balanceUnavailableButton?.UnbindClick(SubscribeClick);
            _viewAllTransactionButton?.UnbindClick(ViewAllTransactionsClick);
            _tryAgainButton?.UnbindClick(TryAgainButtonOnClick);

            base.UnsubscribeFromViewEvents();
        }

        /// <summary>
        /// Repaints only the parts tied to the changed property. Names not listed fall through the
        /// switch and cause no repaint here.
        /// </summary>
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                // Balance details or either error flag can change which layout, button and error
                // panel should show, so all three updaters run again.
                case nameof(ViewModel.CardBalanceDetails):
                case nameof(CardBalanceCardViewModel.HasCardBalanceError):
                case nameof(CardBalanceCardViewModel.HasTransactionsError):
                    UpdateBalance();
                    UpdateCTA();
                    UpdateTryAgain();
                    break;
                case nameof(CardBalanceCardViewModel.LatestTransactions):
                    UpdateLatestTransactions();
                    break;
                // Subscribing changes the button's spinner here, and the dashboard activity is
                // also asked to refresh its carousel cards.
                case nameof(CardBalanceCardViewModel.IsSubscribing):
                    UpdateCTA();
                    if (Activity is DashboardActivity dashboardActivity)
                        dashboardActivity.UpdateCarouselCards();
                    break;
            }
        }

        /// <summary>
        /// A busy change affects layout visibility, the button spinner and the progress indicator,
        /// so the three updaters run again after the base class handles the state.
        /// </summary>
        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);

            UpdateBalance();
            UpdateCTA();
            UpdateTryAgain();
        }

        #endregion

        #region Private helper methods

        /// <summary>
        /// Builds the button caption from two styled spans, the localized subscribe text and an
        /// amount suffix made with different colour resources, then joins them into one formatted
        /// text. Returns at once if the button was not found.
        /// </summary>
        private void SetupSubscribeButton()
        {
            if (_balanceUnavailableButton == null)
                return;
                
            var subscribeTitle = SpannableHelpers.GetFormattedText(Activity, Resource.Color.white, LocalizationHelpers.GetString("CTA_Subscribe"), Resource.Color.white, 16, false);
            // Missing details give a fee of 0 and a null iteration. Interpolating null adds
            // nothing, so the suffix then reads " - AED 0 ".
            var fee = ViewModel?.CardBalanceDetails?.BalanceEnquiryFee ?? 0;
            // The currency code is fixed here and is not read from the details.
            var currency = "AED";
            var iteration = ViewModel?.CardBalanceDetails?.BalanceEnquiryFeeIteration;
            var amountText = $" - {currency} {fee} {iteration}";
            var actionText = SpannableHelpers.GetFormattedText(Activity, Resource.Color.gray_D8, amountText, Resource.Color.white, 16, false);
            _balanceUnavailableButton.SetTextFormatted(SpannableHelpers.Concat(subscribeTitle, actionText));
        }

        /// <summary>
        /// Each click handler starts its command without awaiting it. If the view model or the
        /// command is null, the null-conditional chain stops and the click does nothing. Failures
        /// go to the view model's ErrorHandler.
        /// </summary>
        private void SubscribeClick(object sender, EventArgs e) =>
            ViewModel?.SubscribeAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel.ErrorHandler);

        private void ViewAllTransactionsClick(object sender, EventArgs e) =>
            ViewModel?.ViewAllTransactionsAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel.ErrorHandler);

        private void TryAgainButtonOnClick(object sender, EventArgs e) =>
            ViewModel?.TryAgainAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel.ErrorHandler);

        /// <summary>
        /// Passes the current details to the dashboard activity, then sets layout visibility and
        /// picks the unavailable-state icon, title, description and button caption from the card
        /// status.
        /// </summary>
        private void UpdateBalance()
        {
            if (Activity is DashboardActivity dashboardActivity)
                dashboardActivity.UpdateBalance(ViewModel?.CardBalanceDetails);

            var isBusy = IsBusy;
            // An error in either the balance load or the transactions load hides both layouts.
            var hasError = HasCardBalanceError || HasTransactionsError;
            var balanceAvailable = ViewModel?.CanDisplayTransactions ?? false;

            // Example: not busy, CanDisplayTransactions true and no error shows the available
            // layout and hides the other. With CanDisplayTransactions false it is the reverse.
            // When busy or after an error, both are hidden.
            _balanceAvailableRootLayout?.SetVisible(!isBusy && balanceAvailable && !hasError);
            _balanceUnavailableRootLayout?.SetVisible(!isBusy && !balanceAvailable && !hasError);

            // These defaults stay when the status is null or matches no case: the lock icon and
            // empty texts, which also clear any earlier text.
            var balanceUnavailableImageResource = Resource.Drawable.card_lock_icon;
            string balanceUnavailableTitle = string.Empty;
            string balanceUnavailableDescription = string.Empty;
            string buttonTitle = string.Empty;

            switch (ViewModel?.CardBalanceDetails?.CardStatus)
            {
                // The Issued title and the button caption read the same localized key.
                case CardStatuses.Issued:
                    balanceUnavailableTitle = LocalizationHelpers.GetString("KYC_IdRequirements_Description_2");
                    balanceUnavailableDescription = LocalizationHelpers.GetString("BlockedBalance_ActivateCard_Description");
                    buttonTitle = LocalizationHelpers.GetString("KYC_IdRequirements_Description_2");
                    break;
                // Validating sets no button caption, so the caption is cleared. UpdateCTA also
                // keeps the button hidden for this status.
                case CardStatuses.Validating:
                    balanceUnavailableTitle = LocalizationHelpers.GetString("Validating_Card");
                    balanceUnavailableDescription = LocalizationHelpers.GetString("BlockedBalance_ValidatingCard_Description");
                    break;
                // Both block levels share the locked icon and the unblock caption, with an empty
                // description.
                case CardStatuses.Blocked:
                case CardStatuses.HardBlocked:
                    balanceUnavailableImageResource = Resource.Drawable.card_locked_icon;
                    balanceUnavailableTitle = LocalizationHelpers.GetString("BlockedBalance_BlockedCard");
                    buttonTitle = LocalizationHelpers.GetString("CTA_UnblockCard_Title");
                    break;
                // The two Active guards split on subscription. Unsubscribed cards show the
                // subscribe offer with the eye icon. Subscribed cards refresh the transaction list
                // and keep the default icon and empty texts.
                case CardStatuses.Active when !(ViewModel?.IsSubscribedToBalanceEnquiry ?? false):
                    SetupSubscribeButton();
                    balanceUnavailableImageResource = Resource.Drawable.card_eye_icon;
                    balanceUnavailableTitle = LocalizationHelpers.GetString("ViewCurrentBalance");
                    balanceUnavailableDescription = LocalizationHelpers.GetString("SaveOnAtm");
                    break;
                case CardStatuses.Active when ViewModel?.IsSubscribedToBalanceEnquiry ?? false:
                    UpdateLatestTransactions();
                    break;
            }

            _balanceUnavailableImageView?.SetImageResourceEx(Activity, balanceUnavailableImageResource);
            _balanceUnavailableTitleTextView?.SetText(balanceUnavailableTitle);
            _balanceUnavailableDescriptionTextView?.SetText(balanceUnavailableDescription);

            // Cards the view model reports as active and unsubscribed get the formatted subscribe
            // caption. In every other case the plain caption chosen above is set, and it is empty
            // for Validating, subscribed Active and unmatched statuses.
            if ((ViewModel?.IsCardActive ?? false)
                && !(ViewModel?.IsSubscribedToBalanceEnquiry ?? false))
            {
                SetupSubscribeButton();
            }
            else
            {
                _balanceUnavailableButton?.SetText(buttonTitle);
            }
        }


        /// <summary>
        /// LinearLayoutManager built from a context lays items out vertically by default.
        /// </summary>
        private void SetupLatestTransactionsRecyclerView()
        {
            if (_mostRecentTransactionsRecyclerView != null)
            {
                LinearLayoutManager layoutManager = new LinearLayoutManager(Activity);
                _mostRecentTransactionsRecyclerView.SetLayoutManager(layoutManager);
            }
        }

        /// <summary>
        /// Shows the list and the view-all button when there are transactions, and the empty
        /// message when there are none. All three stay hidden when transactions cannot be displayed
        /// at all.
        /// </summary>
        private void UpdateLatestTransactions()
        {
            // A null list counts as having no transactions.
            var hasTransactionsToDisplay = ViewModel?.LatestTransactions?.Any() ?? false;
            var canDisplayTransactions = ViewModel?.CanDisplayTransactions ?? false;
            _viewAllTransactionButton?.SetVisible(hasTransactionsToDisplay && canDisplayTransactions);
            _mostRecentTransactionsRecyclerView?.SetVisible(hasTransactionsToDisplay && canDisplayTransactions);
            _noTransactionsTextView?.SetVisible(!hasTransactionsToDisplay && canDisplayTransactions);

            // A new adapter is built and attached on each call, so the list shows the current
            // LatestTransactions even if the collection object was replaced.
            if (_mostRecentTransactionsRecyclerView is not null && canDisplayTransactions)
            {
                _transactionsAdapter = new TransactionsAdapter(Activity);
                _transactionsAdapter.SetData(ViewModel?.LatestTransactions);
                _mostRecentTransactionsRecyclerView.SetAdapter(_transactionsAdapter);
            }
        }

        /// <summary>
        /// Decides whether the action button shows. Active cards show it only before subscribing,
        /// Issued and Blocked or HardBlocked cards always show it, and no card shows it while an
        /// error is present. Any other or null status hides it.
        /// </summary>
        private void UpdateCTA()
        {
            var shouldDisplayButton = false;
            var hasError = HasCardBalanceError || HasTransactionsError;
            var isSubscribed = ViewModel?.IsSubscribedToBalanceEnquiry ?? false;

            switch (ViewModel?.CardBalanceDetails?.CardStatus)
            {
                case CardStatuses.Active:
                    shouldDisplayButton = !hasError && !isSubscribed;
                    break;
                case CardStatuses.Issued:
                    shouldDisplayButton = !hasError;
                    break;
                case CardStatuses.Blocked or CardStatuses.HardBlocked:
                    shouldDisplayButton = !hasError;
                    break;
            }

            _balanceUnavailableButton?.SetVisible(shouldDisplayButton);

            // The spinner runs while the fragment is busy or a subscription is in progress. A
            // hidden button's spinner state is left as it was.
            if (shouldDisplayButton)
            {
                var isSubscribing = ViewModel?.IsSubscribing ?? false;
                _balanceUnavailableButton?.SetIsBusy(IsBusy || isSubscribing);
            }
        }

        /// <summary>
        /// Example: busy with no error shows the panel and hides the retry button. Idle with an
        /// error shows the panel and the retry button. Idle with no error hides both. The progress
        /// indicator is passed the busy flag either way.
        /// </summary>
        private void UpdateTryAgain()
        {
            var hasError = HasCardBalanceError || HasTransactionsError;
            _balanceCardErrorRootLayout?.SetVisible(IsBusy || hasError);
            _progressBar?.Show(IsBusy);
            _tryAgainButton?.SetVisible(hasError && !IsBusy);
        }

        #endregion
    }
}
