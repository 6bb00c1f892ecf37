/*
 * Shows the view model's bundles in a vertical list and asks it for more when the user reaches the
 * bottom. SetupControls gives the RecyclerView a linear layout manager and two item decorations.
 * The adapter is created the first time the Bundles property changes; after that only its data is
 * replaced. Scroll changes arrive through the ScrollChange event or, on older API levels, through
 * this fragment as a ViewTreeObserver listener, and both paths end in OnScrollChanged, which fires
 * the load-more command. SetIsBusyViewState drives the ElriFen progress view without calling the
 * base behaviour.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Core.Modules.MobileRecharge.LocalRecharge;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Base.Utilities;

namespace BelteZo.Droid.Core.Recharge
{
    public class LocalRechargeSelectBundleFragment : FragmentBase<LocalRechargeSelectBundleViewModel>, ViewTreeObserver.IOnScrollChangedListener
    {
        #region Control

        private OffsetDecorator _dataBundlesItemDecoration;
        private RecyclerView _dataBundlesRecyclerView;
        private TextView _selectBundleTextView;
        private MainMenuBottomOffsetDecorator _scrollDecorator;
        private MobileRechargeBundlesAdapter _mobileRechargeBundlesAdapter;
        private ElriFen _bundleProgressBar;

        #endregion

        #region Properties

        protected override int LayoutId => Resource.Layout.MobileRechargeSelectBundleLayout;

        protected override bool ManualStart => true;

        #endregion

        #region Methods

        protected override void FindControls(View view)
        {
            _dataBundlesRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.mobileRechargeSelectBundleRecylerView);
            _selectBundleTextView = view.FindViewById<TextView>(Resource.Id.mobileRechargeSelect_BundleTextView);
            _bundleProgressBar = view.FindViewById<ElriFen>(Resource.Id.bundlesProgressBar);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);
            SetupDataBundlesRecyclerView();

            if (_selectBundleTextView != null)
            {
                UIHelpers.SetText(_selectBundleTextView, LocalizationHelpers.GetString("MobileRecharge_SelectBundle"));
            }
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            // Only Bundles changes refresh the list; every other property is left to the base
            // handling.
            if (propertyName == nameof(ViewModel.Bundles))
            {
                UpdateDataBundles();
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            if (_dataBundlesRecyclerView != null)
            {
                // The path chosen here must match the one removed in UnsubscribeFromViewEvents,
                // which repeats the same API check to detach the right listener.
                if (SdkVersionHelpers.RunningAboveApi23())
                {
                    _dataBundlesRecyclerView.ScrollChange += TransactionsRecyclerViewOnScrollChange;
                }
                else
                {
                    _dataBundlesRecyclerView.ViewTreeObserver.AddOnScrollChangedListener(this);
                }
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            if (_dataBundlesRecyclerView != null)
            {
                if (SdkVersionHelpers.RunningAboveApi23())
                {
                    _dataBundlesRecyclerView.ScrollChange -= TransactionsRecyclerViewOnScrollChange;
                }
                else
                {
                    _dataBundlesRecyclerView.ViewTreeObserver.RemoveOnScrollChangedListener(this);
                }
            }

            base.UnsubscribeFromViewEvents();
        }

        private void SetupDataBundlesRecyclerView()
        {
            if (_dataBundlesRecyclerView == null)
            {
                return;
            }

            LinearLayoutManager linearLayoutManager = new LinearLayoutManager(Activity);
            _dataBundlesRecyclerView.SetLayoutManager(linearLayoutManager);

            // The null checks keep decorations from stacking if this runs again on the same
            // fragment instance, since the fields survive and AddItemDecoration would add another
            // offset each time.
            if (_dataBundlesItemDecoration == null)
            {
                _dataBundlesItemDecoration = new OffsetDecorator(Activity, 3);
                _dataBundlesRecyclerView.AddItemDecoration(_dataBundlesItemDecoration);
            }

            if (_scrollDecorator == null)
            {
                _scrollDecorator = new MainMenuBottomOffsetDecorator(Activity);
                _dataBundlesRecyclerView.AddItemDecoration(_scrollDecorator);
            }
        }

        private void UpdateDataBundles()
        {
            if (_dataBundlesRecyclerView == null)
            {
                return;
            }

            // The adapter is built once and reused; EnableRechargeDataBundlesV2 is read only at
            // that moment, so later changes to it do not reach the adapter.
            if (_mobileRechargeBundlesAdapter == null)
            {
                _mobileRechargeBundlesAdapter = new MobileRechargeBundlesAdapter(Activity,
                                                                                 ViewModel.EnableRechargeDataBundlesV2);

                _dataBundlesRecyclerView.SetAdapter(_mobileRechargeBundlesAdapter);
            }
            // A null Bundles list is passed straight to SetData.
            _mobileRechargeBundlesAdapter.SetData(ViewModel?.Bundles);
        }

        private void TransactionsRecyclerViewOnScrollChange(object sender, View.ScrollChangeEventArgs e)
        {
            OnScrollChanged();
        }

        #endregion

        /// <summary>
        /// Runs on every scroll step and returns early while the list can still scroll further
        /// down, since direction 1 means toward the end.
        /// </summary>
        public void OnScrollChanged()
        {
            if (_dataBundlesRecyclerView == null)
            {
                return;
            }

            if (_dataBundlesRecyclerView.CanScrollVertically(1))
            {
                return;
            }

            // Load more is tried only when ViewModel.Products holds at least 10 items: at the
            // bottom with 9 products nothing fires, with 10 the command runs.
            var isLoadMore = (ViewModel?.Products?.Count ?? 0) >= 10;

            if (isLoadMore)
            {
                var loadMoreCommand = ViewModel?.LoadMoreBundlesAsyncCommand;
                if (loadMoreCommand == null)
                {
                    return;
                }

                // Not awaited; failures are routed to the view model's ErrorHandler.
                TaskUtilities.FireAndForgetSafeAsync(loadMoreCommand.ExecuteAsync(), ViewModel?.ErrorHandler);
            }
        }

        protected override void SetIsBusyViewState(bool? isBusy)
        {
            // A null isBusy is passed to Show as is.
            _bundleProgressBar?.Show(isBusy);
        }
    }
}
