/*
 * Shows the user's past money transfers as a paged list, or an empty-state panel with a send-money
 * button when there are none. The view model's Batch property drives the screen: each change runs
 * UpdateHistory, which builds a fresh adapter for page 1 and appends to the existing adapter for
 * later pages. Scroll callbacks come from the RecyclerView ScrollChange event on newer API levels
 * or a view-tree scroll listener on older ones. Each callback logs an analytics event and, at the
 * bottom of a full batch, asks the view model for the next page. The referral banner's visibility
 * is recomputed whenever busy state or history changes.
 */
using System;
using System.Collections.Generic;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Models;
using BelteZo.Models.Consts;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    public class MoneyTransferHistoryFragment : FragmentBase<MoneyTransferHistoryViewModel>, ViewTreeObserver.IOnScrollChangedListener
    {
        private RecyclerView _historyRecyclerView;
        private TextView _noTransferTitleTextView;
        private TextView _noTransferTip1TextView;
        private ButtonWithSpinner _sendMoneyButton;
        private LinearLayout _noHistoryLinearLayout;
        private OffsetDecorator _offsetDecorator;
        private MainMenuBottomOffsetDecorator _scrollDecorator;
        private MoneyTransferHistoryAdapter _transferHistoryAdapter;
        private AppCompatImageView _questionImageView;
        private ConstraintLayout _referralProgramLayout;
        private TextView _getReferralPointTitle;
        private TextView _inviteTitle;

        protected override bool ManualStart => true;

        protected override int LayoutId => Resource.Layout.fragment_moneytransfer_history;

        public MoneyTransferHistoryFragment()
        {
        }

        protected MoneyTransferHistoryFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Reached from two sources: the view-tree listener on older API levels and
        /// HistoryRecyclerViewOnScrollChange on newer ones. The analytics event is logged on every
        /// callback, before any of the checks below.
        /// </summary>
        public void OnScrollChanged()
        {
            var logAttributes = new Dictionary<string, string>
            {
                ["ScreenName"] = ViewModel?.NavigationKey,
                ["Screen Title"] = LocalizationHelpers.GetString("MoneyTransfer_Type_International_Title"),
                ["Tab Title"] = LocalizationHelpers.GetString("TransferStatus")
            };
            ViewModel?.EventTracker?.Log("v3_mt_screen_scroll", logAttributes);

            // Loading more needs both the list and the command, but the scroll event above has
            // already been logged.
            if (_historyRecyclerView == null || ViewModel?.LoadMoreAsyncCommand == null)
            {
                return;
            }

            // CanScrollVertically(1) is false once the list cannot move further down, meaning the
            // last row is visible.
            if (!_historyRecyclerView.CanScrollVertically(1))
            {
                // A batch of fewer than 10 items is taken as the last page, so 7 items stops
                // paging while 10 items requests the next page. When Batch is null the lifted
                // comparison is false, so nothing loads.
                if (ViewModel?.Batch?.Count >= 10)
                    ViewModel.LoadMoreAsyncCommand.ExecuteAsync()
                    .FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            // The flag is shared static navigation state. It is cleared before reloading so that
            // later resumes do not reload the list again.
            if (NavigationServiceParameters.C3ToC3.TransferCanceled)
            {               
                NavigationServiceParameters.C3ToC3.TransferCanceled = false;
                ViewModel?.ReloadAsync()
                    .FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
            }
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Only Batch changes affect this view; every other property is left to the base class.
            switch (propertyName)
            {
                case nameof(ViewModel.Batch):
                    UpdateHistory();
                    break;
            }
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _historyRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.rcvLoadMore);
            _noTransferTitleTextView = view.FindViewById<TextView>(Resource.Id.textview_chartView_noTransfer_title);
            _noTransferTip1TextView = view.FindViewById<TextView>(Resource.Id.textview_chartView_noTransfer_tip1);
            _sendMoneyButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.button_fragment_moneytransfer_history_sendMoney);
            _noHistoryLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.linearlayout_chartView_noTransfer);
            // The help icon sits in the hosting activity's toolbar, so it is looked up on the
            // Activity rather than on the fragment's view.
            _questionImageView = Activity.FindViewById<AppCompatImageView>(Resource.Id.main_toolbar_imageButton_right);
            _referralProgramLayout = view.FindViewById<ConstraintLayout>(Resource.Id.constraintLayout_chartView_referralProgram);
            _getReferralPointTitle = view.FindViewById<TextView>(Resource.Id.textView_get_referral_points_links);
            _inviteTitle = view.FindViewById<TextView>(Resource.Id.textView_confirmationChoiceFragment_calculation_invite);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            // For direct transfers the empty-state panel uses different wording from international
            // transfers.
            if (NavigationServiceParameters.MoneyTransfer.Destination == MoneyTransferDestination.C3ToC3)
            {
                _noTransferTitleTextView.SetText(LocalizationHelpers.GetString("DirectTransfer_NoTransferFound"));
                _noTransferTip1TextView.SetText(LocalizationHelpers.GetString("DirectTransfer_NoTransferFound_Instructions"));
            }
            else
            {
                _noTransferTitleTextView.SetText(LocalizationHelpers.GetString("MoneyTransfer_TransferStatusTitle"));
                _noTransferTip1TextView.SetText(LocalizationHelpers.GetString("MoneyTransfer_TransferStatusDetails"));
            }

            _sendMoneyButton.SetText(LocalizationHelpers.GetString("SendMoney"));
            _inviteTitle?.SetText(LocalizationHelpers.GetString("RP_InviteText"));
            _getReferralPointTitle.SetText(LocalizationHelpers.GetString("RP_Dashboard_BannerTitle"));

            // The banner starts hidden, and UpdateReferralProgramVisibility shows it once history
            // is known.
            _referralProgramLayout.SetVisible(false);

            SetupHistoryRecyclerView();
        }

        protected override void UnsubscribeFromViewEvents()
        {
            if (_historyRecyclerView != null)
            {
                // This must take the same API branch as SubscribeToViewEvents, or the handler
                // added there is not the one removed here.
                if (SdkVersionHelpers.RunningAboveApi23())
                    _historyRecyclerView.ScrollChange -= HistoryRecyclerViewOnScrollChange;
                else
                    _historyRecyclerView.ViewTreeObserver.RemoveOnScrollChangedListener(this);
            }

            _sendMoneyButton.UnbindClick(OnSendMoneyClick);
            _questionImageView.UnbindClick(PlayHelpVideo);
            _referralProgramLayout?.UnbindClick(OnReferralProgrammClick);

            base.UnsubscribeFromViewEvents();
        }

        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);

            // The send-money button appears only when the current batch is empty and nothing is
            // loading. A null busy value counts as not busy.
            var hasHistory = ViewModel?.Batch?.Any() ?? false;
            _sendMoneyButton?.SetVisible(!hasHistory && !(isBusy ?? false));
            UpdateReferralProgramVisibility();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            _sendMoneyButton.BindClick(OnSendMoneyClick);
            _questionImageView.BindClick(PlayHelpVideo);

            if (_historyRecyclerView != null)
            {
                if (SdkVersionHelpers.RunningAboveApi23())
                    _historyRecyclerView.ScrollChange += HistoryRecyclerViewOnScrollChange;
                else
                    _historyRecyclerView.ViewTreeObserver.AddOnScrollChangedListener(this);
            }

            _referralProgramLayout?.BindClick(OnReferralProgrammClick);
        }

        private void OnReferralProgrammClick(object sender, EventArgs e)
        {
            ViewModel?.ReferralProgramAsyncCommand?.ExecuteAsync();
        }

        private void OnSendMoneyClick(object sender, EventArgs e)
        {
            ViewModel?.SendMoneyAsyncCommand?.ExecuteAsync()
                .FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        /// <summary>
        /// The layout manager is replaced on every call. The two decorators are added only once,
        /// because otherwise repeated setup would stack their offsets on each row.
        /// </summary>
        private void SetupHistoryRecyclerView()
        {
            if (_historyRecyclerView == null)
            {
                return;
            }

            var layoutManager = new LinearLayoutManager(Context);
            _historyRecyclerView.SetLayoutManager(layoutManager);

            if (_offsetDecorator == null)
            {
                _offsetDecorator = new OffsetDecorator(Activity, 3);
                _historyRecyclerView.AddItemDecoration(_offsetDecorator);
            }

            if (_scrollDecorator == null)
            {
                _scrollDecorator = new MainMenuBottomOffsetDecorator(Activity);
                _historyRecyclerView.AddItemDecoration(_scrollDecorator);
            }
        }

        private void UpdateHistory()
        {
            // The list and the empty panel are exact opposites. If Batch is empty but
            // PreviousHistoryCount is 5, the list stays visible and the panel stays hidden. Only
            // an empty batch together with a count of 0 shows the panel.
            var historyCount = ViewModel?.PreviousHistoryCount ?? 0;

            var hasHistory = ViewModel?.Batch?.Any() ?? false;

            _noHistoryLinearLayout.SetVisible(!hasHistory && historyCount == 0);
            _historyRecyclerView.SetVisible(hasHistory || historyCount > 0);
            UpdateReferralProgramVisibility();

            // An empty batch leaves the adapter untouched, so the rows already shown remain.
            if (_historyRecyclerView == null || !hasHistory)
            {
                return;
            }

            // Page 1 gets a new adapter, so a reload replaces the old rows instead of appending to
            // them. Later pages are added to the adapter created on the first load.
            if (ViewModel.PageNumber == 1)
            {
                DoOnFirstLoad();
            }
            else
            {
                _transferHistoryAdapter.AddBatch(ViewModel.Batch);
            }
        }

        private void HistoryRecyclerViewOnScrollChange(object sender, View.ScrollChangeEventArgs e)
        {
            OnScrollChanged();
        }

        private void PlayHelpVideo(object sender, EventArgs e)
        {
            PlayVideo();
        }

        private void PlayVideo()
        {
            // With IsMTStoriesEnabled set, the activity's handler on the same toolbar icon opens
            // the help page instead, so this handler does nothing.
            if (ViewModel == null || NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled)
            {
                return;
            }

            ViewModel.PlayVideoFullscreenAsyncCommand?.ExecuteAsync()
                .FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        private void DoOnFirstLoad()
        {
            if (ViewModel == null || _historyRecyclerView == null)
            {
                return;
            }

            // Each first load replaces the adapter. The transfer-details command and the
            // destination are passed in so that rows can open details and match the transfer type.
            _transferHistoryAdapter = new MoneyTransferHistoryAdapter(Activity);
            _historyRecyclerView.SetAdapter(_transferHistoryAdapter);

            _transferHistoryAdapter.SetData(ViewModel?.Batch, ViewModel?.ViewTransferDetailsAsyncCommand,
                NavigationServiceParameters.MoneyTransfer.Destination);
        }

        /// <summary>
        /// The banner shows only when the destination is not C3ToC3, nothing is loading,
        /// and there is current or earlier history.
        /// </summary>
        private void UpdateReferralProgramVisibility()
        {
            var isBusy = ViewModel?.IsBusy ?? false;
            var hasHistory = ViewModel?.Batch?.Any() ?? false;
            var historyCount = ViewModel?.PreviousHistoryCount ?? 0;
            var isNotDirectTransfer = NavigationServiceParameters.MoneyTransfer.Destination != MoneyTransferDestination.C3ToC3;

            // For example, an international destination that is not busy with an empty batch but
            // PreviousHistoryCount 3 shows the banner.
            _referralProgramLayout?.SetVisible(isNotDirectTransfer && !isBusy && (hasHistory || historyCount > 0));
        }
    }
}
