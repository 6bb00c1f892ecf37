/*
 * Shows the mobile-recharge history for MobileRechargeHistoryViewModel, switching between a list
 * of past recharges and an empty state that offers a recharge-now button. UpdateBindings and every
 * History change go through UpdateHistory, which sets visibility from the item count and reuses a
 * single adapter for the list. Scroll events reach OnScrollChanged either through the view's
 * ScrollChange event or through a ViewTreeObserver listener, chosen by SDK level. When the list is
 * at its bottom, OnScrollChanged asks the view model for more items. Button and layout taps start
 * view-model commands without awaiting them and pass along the view model's ErrorHandler.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.MobileRecharge;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.Recharge
{
    /// <summary>
    /// Implements the scroll listener so the fragment can register itself on the ViewTreeObserver
    /// path used when RunningAboveApi23 is false.
    /// </summary>
    public class MobileRechargeHistoryFragment : FragmentBase<MobileRechargeHistoryViewModel>, ViewTreeObserver.IOnScrollChangedListener
    {
        private RecyclerView _recyclerView;
        private OffsetDecorator _offsetDecorator;

        private TextView _noHistoryTextView;
        private TextView _noHistoryTipTextView;
        private ButtonWithSpinner _rechargeNowButton;
        private LinearLayout _nohistoryLinearLayout;
        /// <summary>
        /// This decorator and _offsetDecorator are null-checked in
        /// SetupRechargeHistoryRecyclerView, so each is added only once per fragment instance.
        /// </summary>
        private MainMenuBottomOffsetDecorator _scrollDecorator;
        private LinearLayout _automaticRechargesLayout;
        private TextView _automaticRechargesTextView;

        /// <summary>
        /// Created on the first non-empty history and kept from then on; later updates reuse it
        /// through SetData.
        /// </summary>
        private MobileRechargeAdapter _mobileRechargeAdapter;

        protected override bool ManualStart => true;

        protected override int LayoutId => Resource.Layout.fragment_mobile_recharge_history;

        public MobileRechargeHistoryFragment()
        {
        }

        protected MobileRechargeHistoryFragment(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerview_mobile_recharge_history);
            _noHistoryTextView = view.FindViewById<TextView>(Resource.Id.textview_no_history);
            _noHistoryTipTextView = view.FindViewById<TextView>(Resource.Id.textview_no_history_tip);
            _rechargeNowButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.button_recharge_now);
            _nohistoryLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.layout_no_history);
            _automaticRechargesTextView = view.FindViewById<TextView>(Resource.Id.textview_automatic_recharges);
            _automaticRechargesLayout = view.FindViewById<LinearLayout>(Resource.Id.layout_automatic_recharges);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            UIHelpers.SetText(_noHistoryTextView, LocalizationHelpers.GetString("MobileRecharge_NoHistory_Title"));
            UIHelpers.SetText(_noHistoryTipTextView, LocalizationHelpers.GetString("MobileRecharge_NoHistory_Subtitle"));
            UIHelpers.SetText(_automaticRechargesTextView, LocalizationHelpers.GetString("MobileRecharge_ManageAutomaticRecharges_Title"));
            UIHelpers.SetText(_rechargeNowButton, LocalizationHelpers.GetString("Recharge_Now"));

            SetupRechargeHistoryRecyclerView();
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            UpdateHistory();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            if (_recyclerView != null)
            {
                // Both branches end in OnScrollChanged. UnsubscribeFromViewEvents makes the same
                // check, so it removes the same kind of registration that was added here.
                if (SdkVersionHelpers.RunningAboveApi23())
                {
                    _recyclerView.ScrollChange += TransactionsRecyclerViewOnScrollChange;
                }
                else
                {
                    // The fragment itself is the listener, through its IOnScrollChangedListener
                    // implementation.
                    _recyclerView.ViewTreeObserver.AddOnScrollChangedListener(this);
                }
            }

            if (_rechargeNowButton != null)
            {
                _rechargeNowButton.Click +=OnRechargeNowButtonClick;
            }

            // Tapping the automatic-recharges layout runs AutomaticRechargeBundleAsyncCommand.
            UIHelpers.BindClick(_automaticRechargesLayout, OnAutomaticRechargesLayoutClick);
        }

        public override void Cleanup()
        {
            _recyclerView = null;
            _noHistoryTextView = null;
            _noHistoryTipTextView = null;
            _rechargeNowButton = null;
            _nohistoryLinearLayout = null;

            base.Cleanup();
        }

        private void OnRechargeNowButtonClick(object sender, EventArgs e)
        {
            // The command's task is started without awaiting, and the view model's ErrorHandler is
            // passed with it.
            TaskUtilities.FireAndForgetSafeAsync(ViewModel?.RechargeNowAsyncCommand?.ExecuteAsync(), ViewModel?.ErrorHandler);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            // Mirrors the branch taken in SubscribeToViewEvents, so the handler or listener that
            // was added is the one removed.
            if (SdkVersionHelpers.RunningAboveApi23())
            {
                _recyclerView.ScrollChange -= TransactionsRecyclerViewOnScrollChange;
            }
            else
            {
                _recyclerView.ViewTreeObserver.RemoveOnScrollChangedListener(this);
            }

            if (_rechargeNowButton != null)
            {
                _rechargeNowButton.Click -= OnRechargeNowButtonClick;
            }

            UIHelpers.UnbindClick(_automaticRechargesLayout, OnAutomaticRechargesLayoutClick);

            base.UnsubscribeFromViewEvents();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(MobileRechargeHistoryViewModel.History):
                    UpdateHistory();
                    break;
                case nameof(MobileRechargeHistoryViewModel.IsBusy):
                    // A busy change here only toggles the spinner on the recharge-now button.
                    SetRechargeButtonIndicatorVisibility();
                    break;
            }
        }

        private void OnAutomaticRechargesLayoutClick(object sender, EventArgs e)
        {
            TaskUtilities.FireAndForgetSafeAsync(ViewModel?.AutomaticRechargeBundleAsyncCommand?.ExecuteAsync(), ViewModel?.ErrorHandler);
        }

        private void SetupRechargeHistoryRecyclerView()
        {
            if (_recyclerView == null)
            {
                return;
            }

            LinearLayoutManager layoutManager = new LinearLayoutManager(Context);
            _recyclerView.SetLayoutManager(layoutManager);

            // Field null-checks add each decoration only the first time this runs on the fragment
            // instance.
            if (_scrollDecorator == null)
            {
                _scrollDecorator = new MainMenuBottomOffsetDecorator(Activity);
                _recyclerView.AddItemDecoration(_scrollDecorator);
            }

            if (_offsetDecorator == null)
            {
                _offsetDecorator = new OffsetDecorator(Activity, 3);
                _recyclerView.AddItemDecoration(_offsetDecorator);
            }
        }

        private void SetRechargeButtonIndicatorVisibility()
        {
            _rechargeNowButton?.SetIsBusy(ViewModel?.IsBusy);
        }

        private void TransactionsRecyclerViewOnScrollChange(object sender, Android.Views.View.ScrollChangeEventArgs e)
        {
            OnScrollChanged();
        }

        private void UpdateHistory()
        {
            // Counts history entries; a missing view model or history counts as zero.
            int couponsQuantity = ViewModel?.History?.Count ?? 0;

            // Visibility is set before the null check below, so the empty state is handled even
            // with no list view. Example: 0 entries shows the no-history layout and hides both the
            // list and the automatic-recharges link; 4 entries does the reverse.
            UIHelpers.SetVisible(_nohistoryLinearLayout, couponsQuantity == 0);
            UIHelpers.SetVisible(_recyclerView, couponsQuantity > 0);
            UIHelpers.SetVisible(_automaticRechargesLayout, couponsQuantity > 0);

            // With no entries, the adapter is neither created nor updated and keeps whatever it
            // last showed.
            if (_recyclerView == null || couponsQuantity == 0)
            {
                return;
            }

            // The adapter is created and attached once, on the first non-empty history.
            if (_mobileRechargeAdapter == null)
            {
                _mobileRechargeAdapter = new MobileRechargeAdapter(Activity);
                _recyclerView.SetAdapter(_mobileRechargeAdapter);
            }

            // Passes the full current history and the show-details command on every update.
            _mobileRechargeAdapter?.SetData(ViewModel?.History, ViewModel?.ShowDetailsAsyncCommand);
        }

        public void OnScrollChanged()
        {
            if (_recyclerView == null)
            {
                return;
            }

            // CanScrollVertically(1) is false when the list cannot move further down, meaning it
            // is at its bottom. A null count makes the comparison false. Example: 12 entries at
            // the bottom triggers LoadMoreAsyncCommand; 8 entries at the bottom or 12 entries
            // mid-list does nothing.
            if (!_recyclerView.CanScrollVertically(1) && ViewModel?.History?.Count >= 10)
            {
                TaskUtilities.FireAndForgetSafeAsync(ViewModel?.LoadMoreAsyncCommand?.ExecuteAsync(), ViewModel?.ErrorHandler);
            }
        }
    }
}
