/*
 * Shows the bill payment history list, which BillPaymentsHistoryViewModel fills one page at a
 * time. Changes to view model properties drive the UI: a new Batch either builds a fresh adapter
 * on page 1 or is appended to the current one, and IsBusy toggles the progress bar. Scrolling to
 * the bottom runs LoadMoreAsyncCommand. Scroll events come either from ScrollChange or from the
 * view tree listener, depending on the API check; subscribing and unsubscribing must take the same
 * branch. When there is no history, an empty-state layout with a pay-bill button takes the place
 * of the list.
 */
namespace BelteZo.Droid.Core.BillPayments
{
    using Android.Content;
    using Android.Views;
    using Android.Widget;
    using AndroidX.RecyclerView.Widget;
    using BelteZo.Droid.Base;
    using BelteZo.Droid.Controls;
    using BelteZo.Core.Modules.BillPayments;
    using BelteZo.Droid.Helpers;
    using BelteZo.Localization;
    using System;
    using BelteZo.Base.Services.Helpers;
    using BelteZo.Base.Utilities;

    public class BillPaymentsHistoryFragment : FragmentBase<BillPaymentsHistoryViewModel>, ViewTreeObserver.IOnScrollChangedListener
    {
        #region Fields

        private RecyclerView _historyRecyclerView;
        private BillPaymentTransactionsAdapter _historyAdapter;
        private LinearLayout _noBillPaymentLinearLayout;
        private TextView _noTransferTextView;
        private TextView _noTransferTip1TextView;
        private OffsetDecorator _offsetDecorator;
        private MainMenuBottomOffsetDecorator _scrollDecorator;
        private ButtonWithSpinner _payBillNowButton;
        private ElriFen _historyProgressBar;

        #endregion Fields

        #region Properties

        protected override int LayoutId => Resource.Layout.fragment_bill_payments_history;
        protected override bool ManualStart => true;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Only the list reference is released here; OnScrollChanged returns early once it is null.
        /// </summary>
        public override void Cleanup()
        {
            _historyRecyclerView = null;

            base.Cleanup();
        }

        /// <summary>
        /// Shared scroll handler for both subscription paths: ScrollChange from API 23 and the
        /// view tree listener below it.
        /// </summary>
        public void OnScrollChanged()
        {
            if (_historyRecyclerView == null || ViewModel?.LoadMoreAsyncCommand == null)
                return;

            // CanScrollVertically(1) is false once the list cannot move any further down, which
            // means its end is in view.
            if (!_historyRecyclerView.CanScrollVertically(1))
            {
                var batchCount = ViewModel?.Batch?.Count ?? 0;
                // More is loaded only when the last batch had at least 10 items. A batch of 10
                // asks for another page; a batch of 7 is taken as the end, and further scrolling
                // does nothing.
                if (batchCount >= 10)
                {
                    ViewModel.LoadMoreAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
                }
            }
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _noBillPaymentLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.bill_payments_history_noTransaction_linearLayout);
            _historyRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.bill_payments_history_recyclerView);
            _noTransferTextView = view.FindViewById<TextView>(Resource.Id.bill_payments_history_noTransaction_heading_textView);
            _noTransferTip1TextView = view.FindViewById<TextView>(Resource.Id.bill_payments_history_noTransaction_instructions_textView);
            _payBillNowButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.bill_payments_history_noTransaction_payBillNow_button);
            _historyProgressBar = view.FindViewById<ElriFen>(Resource.Id.bill_payments_history_progressBar);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            _payBillNowButton?.BindClick(OnPayBillNowButtonClick);
            if (_historyRecyclerView != null)
            {
                // UnsubscribeFromViewEvents makes the same check to pick its branch, so the
                // handler is removed from the same source it was added to.
                if (SdkVersionHelpers.RunningAboveApi23())
                {
                    _historyRecyclerView.ScrollChange += HistoryRecyclerViewOnScrollChange;
                }
                else
                {
                    _historyRecyclerView.ViewTreeObserver.AddOnScrollChangedListener(this);
                }
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            if (_historyRecyclerView != null)
            {
                if (SdkVersionHelpers.RunningAboveApi23())
                {
                    _historyRecyclerView.ScrollChange -= HistoryRecyclerViewOnScrollChange;
                }
                else
                {
                    _historyRecyclerView.ViewTreeObserver.RemoveOnScrollChangedListener(this);
                }
            }

            // Unsubscribing runs before the base call, the reverse of the order used when
            // subscribing.
            _payBillNowButton?.UnbindClick(OnPayBillNowButtonClick);
            base.UnsubscribeFromViewEvents();
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            _noTransferTextView.SetText(LocalizationHelpers.GetString("BillPayments_PaymentStatusTitle"));
            _noTransferTip1TextView.SetText(LocalizationHelpers.GetString("BillPayments_PaymentStatusDetails"));
            _payBillNowButton.SetText(LocalizationHelpers.GetString("MainMenu_PayBillNow"));

            SetupHistoryRecyclerView();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                // Each Batch change carries one page of results, not the whole list.
                case nameof(ViewModel.Batch):
                    UpdateHistory();
                    return;

                case nameof(ViewModel.IsBusy):
                    SetProgressBarVisibility();
                    return;
            }
        }

        private void SetupHistoryRecyclerView()
        {
            if (_historyRecyclerView == null)
                return;

            // A new layout manager is set on every call, but the decorators below are added only
            // once, because adding them again would stack their offsets.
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

        private void SetProgressBarVisibility()
        {
            // IsBusy is passed as a nullable value, which is null when there is no view model.
            _historyProgressBar?.Show(ViewModel?.IsBusy);
        }

        private void OnPayBillNowButtonClick(object sender, EventArgs args)
        {
            if (ViewModel == null)
                return;

            // The command is not awaited; its failures go to the view model's ErrorHandler.
            ViewModel.PayBillNowAsyncCommand.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        private void UpdateHistory()
        {
            var previousHistoryCount = ViewModel?.PreviousHistoryCount ?? 0;
            var batchHasValues = ViewModel?.Batch?.Any() ?? false;

            // The empty state appears only when this batch is empty and no earlier history was
            // counted. For example, an empty batch after 20 earlier rows keeps the list visible
            // and leaves the adapter untouched.
            _noBillPaymentLinearLayout?.SetVisible(!batchHasValues && previousHistoryCount == 0);
            _historyRecyclerView?.SetVisible(batchHasValues || previousHistoryCount > 0);

            if (_historyRecyclerView != null && batchHasValues)
            {
                // Page 1 rebuilds the list from scratch; later pages append to the adapter created
                // there.
                if (ViewModel.PageNumber == 1)
                {
                    DoOnFirstLoad();
                }
                else
                {
                    _historyAdapter.AddBatch(ViewModel.Batch);
                }
            }
        }

        private void DoOnFirstLoad()
        {
            if (ViewModel == null || _historyRecyclerView == null)
                return;

            // A new adapter replaces any earlier one and its rows; the details command is passed
            // along with the batch.
            _historyAdapter = new BillPaymentTransactionsAdapter(Activity);
            _historyRecyclerView.SetAdapter(_historyAdapter);

            _historyAdapter.SetData(ViewModel?.Batch, ViewModel?.BillPaymentDetailsAsyncCommand);
        }

        private void HistoryRecyclerViewOnScrollChange(object sender, View.ScrollChangeEventArgs e)
        {
            OnScrollChanged();
        }
        #endregion Methods
    }
}
