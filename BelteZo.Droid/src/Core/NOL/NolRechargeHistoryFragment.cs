/*
 * Shows NOL recharge history as a paged list driven by its view model. On a Batch change, page 1
 * builds a new adapter and later pages are appended to it. When there is no history at all, a
 * panel with a top-up button is shown instead of the list. Reaching the bottom of the list while
 * the last batch held at least 10 items runs LoadMoreAsyncCommand. Scroll events come from the
 * view's ScrollChange event on newer Android and from a view tree scroll listener otherwise.
 * UnsubscribeFromViewEvents removes whichever one was added, and IsBusy changes drive the progress
 * indicator.
 */
using System;
using System.Linq;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.NOL;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.NOL
{
    public class NolRechargeHistoryFragment : FragmentBase<NolRechargeHistoryViewModel>, ViewTreeObserver.IOnScrollChangedListener
    {
        protected override int LayoutId => Resource.Layout.fragment_nol_recharge_history;

        protected override bool ManualStart => true;

        #region Overrides

        public override void Cleanup()
        {
            this._nolCardHistoryRecyclerView = null;

            base.Cleanup();
        }

        /// <summary>
        /// Both scroll paths end here. CanScrollVertically(1) is false once the list is at its
        /// bottom or too short to scroll. A last batch of fewer than 10 items stops any further
        /// load requests.
        /// </summary>
        public void OnScrollChanged()
        {
            if (this._nolCardHistoryRecyclerView == null || this.ViewModel?.LoadMoreAsyncCommand == null)
                return;

            if (!this._nolCardHistoryRecyclerView.CanScrollVertically(1))
            {
                if ((this.ViewModel?.Batch?.Count ?? 0) >= 10)
                {
                    this.ViewModel.LoadMoreAsyncCommand.ExecuteAsync()
                        .FireAndForgetSafeAsync(this.ViewModel?.ErrorHandler);
                }
            }
        }

        #endregion

        #region Private methods

        protected override void FindControls(View view)
        {
            base.FindControls(view);
            this._noNolCardAccountLinearLayout =
                view.FindViewById<LinearLayout>(Resource.Id.NoNolCardAccountLinearLayout);
            this._nolCardHistoryRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.NolCardHistoryRecyclerView);
            this._noTransferTextView = view.FindViewById<TextView>(Resource.Id.NoTransferTextView);
            this._noTransferTip1TextView = view.FindViewById<TextView>(Resource.Id.NoTransferTip1TextView);
            this._payNowButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.PayNowButton);
            this._historyProgressBar = view.FindViewById<ElriFen>(Resource.Id.HistoryProgressBar);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            if (this._payNowButton != null)
            {
                UIHelpers.BindClick(this._payNowButton, this.OnPayBillNowButtonClick);
            }
            if (this._nolCardHistoryRecyclerView != null)
            {
                // The SDK check chooses between the per-view ScrollChange event and registering
                // the fragment itself as the view tree's scroll listener; the second path is why
                // the class implements IOnScrollChangedListener.
                if (SdkVersionHelpers.RunningAboveApi23())
                {
                    this._nolCardHistoryRecyclerView.ScrollChange += this.HistoryRecyclerViewOnScrollChange;
                }
                else
                {
                    this._nolCardHistoryRecyclerView.ViewTreeObserver.AddOnScrollChangedListener(this);
                }
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            // Takes the same branch as the subscription, so the mechanism that was added is the
            // one removed.
            if (this._nolCardHistoryRecyclerView != null)
            {
                if (SdkVersionHelpers.RunningAboveApi23())
                {
                    this._nolCardHistoryRecyclerView.ScrollChange -= this.HistoryRecyclerViewOnScrollChange;
                }
                else
                {
                    this._nolCardHistoryRecyclerView.ViewTreeObserver.RemoveOnScrollChangedListener(this);
                }
            }

            if (this._payNowButton != null)
            {
                UIHelpers.UnbindClick(this._payNowButton, this.OnPayBillNowButtonClick);
            }
            
            base.UnsubscribeFromViewEvents();
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            UIHelpers.SetText(this._noTransferTextView, LocalizationHelpers.GetString("Nol_PaymentStatusTitle"));
            UIHelpers.SetText(this._noTransferTip1TextView, LocalizationHelpers.GetString("Nol_PaymentStatusDetails"));
            UIHelpers.SetText(this._payNowButton, LocalizationHelpers.GetString("Nol_History_Topup_Now"));

            this.SetupHistoryRecyclerView();
        }

        /// <summary>
        /// Only Batch and IsBusy are handled here; any other property name is left to the base.
        /// </summary>
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(this.ViewModel.Batch):

                    this.UpdateHistory();

                    break;

                case nameof(this.ViewModel.IsBusy):

                    this.SetProgressBarVisibility();

                    break;
            }
        }

        /// <summary>
        /// Sets layout and decorations only. The adapter is attached later, in DoOnFirstLoad, when
        /// the first page arrives.
        /// </summary>
        private void SetupHistoryRecyclerView()
        {
            if (this._nolCardHistoryRecyclerView == null) return;

            var layoutManager = new LinearLayoutManager(this.Context);

            this._nolCardHistoryRecyclerView.SetLayoutManager(layoutManager);

            // The decorators are removed before being added, because adding them again on a second
            // setup of the same view would stack their offsets.
            if (this._offsetDecorator == null)
            {
                this._offsetDecorator = new OffsetDecorator(this.Activity, 3);
            }
            this._nolCardHistoryRecyclerView.RemoveItemDecoration(this._offsetDecorator);
            this._nolCardHistoryRecyclerView.AddItemDecoration(this._offsetDecorator);

            if (this._scrollDecorator == null)
            {
                this._scrollDecorator = new MainMenuBottomOffsetDecorator(this.Activity);
            }
            this._nolCardHistoryRecyclerView.RemoveItemDecoration(this._scrollDecorator);
            this._nolCardHistoryRecyclerView.AddItemDecoration(this._scrollDecorator);
            
        }

        private void SetProgressBarVisibility()
        {
            // Show receives a nullable bool, which is null when there is no view model.
            this._historyProgressBar?.Show(this.ViewModel?.IsBusy);
        }
        
        private void OnPayBillNowButtonClick(object sender, EventArgs args)
        {
            // Runs the top-up command without awaiting; failures go to the view model's
            // ErrorHandler.
            this.ViewModel?.PayBillNowAsyncCommand.ExecuteAsync()
                .FireAndForgetSafeAsync(this.ViewModel?.ErrorHandler);
        }

        /// <summary>
        /// Example: on page 1 with an empty batch and PreviousHistoryCount 0, the empty panel shows
        /// and the list hides. On page 3 with an empty batch but 20 earlier rows, the list stays
        /// visible and nothing is appended.
        /// </summary>
        private void UpdateHistory()
        {
            int previousSize = this.ViewModel?.PreviousHistoryCount ?? 0;
            bool hasBatch = this.ViewModel?.Batch?.Any() ?? false;
            UIHelpers.SetVisible(this._noNolCardAccountLinearLayout, !hasBatch && previousSize == 0);
            UIHelpers.SetVisible(this._nolCardHistoryRecyclerView, hasBatch || previousSize > 0);

            if (this._nolCardHistoryRecyclerView != null && hasBatch)
            {
                // ViewModel is used without ?. here because hasBatch can only be true when
                // ViewModel is non-null.
                if (this.ViewModel.PageNumber == 1)
                {
                     this.DoOnFirstLoad();
                }
                else
                {
                    // A later page depends on an earlier page 1 having created _historyAdapter
                    // through DoOnFirstLoad.
                    this._historyAdapter.AddBatch(this.ViewModel.Batch);
                }
            }
        }
        
        /// <summary>
        /// Replaces any earlier adapter, so page 1 always starts the list over. Batch is handed
        /// over by reference together with the command used for row taps.
        /// </summary>
        private void DoOnFirstLoad()
        {
            if (this.ViewModel == null || this._nolCardHistoryRecyclerView == null) return;

            this._historyAdapter = new NolRechargeHistoryAdapter(this.Activity);
            this._nolCardHistoryRecyclerView.SetAdapter(this._historyAdapter);
            this._historyAdapter.SetData(this.ViewModel?.Batch, this.ViewModel?.BillPaymentDetailsAsyncCommand);

        }

        /// <summary>
        /// Forwards to OnScrollChanged so both scroll paths share one bottom-of-list check.
        /// </summary>
        private void HistoryRecyclerViewOnScrollChange(object sender, View.ScrollChangeEventArgs e)
        {
            this.OnScrollChanged();
        }

        #endregion

        #region Private variables

        private RecyclerView _nolCardHistoryRecyclerView;
        /// <summary>
        /// Null until the first non-empty page has arrived.
        /// </summary>
        private NolRechargeHistoryAdapter _historyAdapter;
        private LinearLayout _noNolCardAccountLinearLayout;
        private TextView _noTransferTextView;
        private TextView _noTransferTip1TextView;

        /// <summary>
        /// Kept across setups so the same instances can be removed before they are added again.
        /// </summary>
        private OffsetDecorator _offsetDecorator;
        private MainMenuBottomOffsetDecorator _scrollDecorator;
        private ElriFen _historyProgressBar;
        
        private ButtonWithSpinner _payNowButton;

        #endregion
    }
}
