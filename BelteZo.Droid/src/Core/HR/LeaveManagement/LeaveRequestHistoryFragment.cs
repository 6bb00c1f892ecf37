/*
 * Lists the user's past leave requests and loads more of them when the list is scrolled to its
 * end. When there are none, it shows an empty-state panel instead. The RecyclerView's ScrollChange
 * event, bound and unbound together with the view events, calls OnScrollChanged, which asks the
 * view model to load more. UpdateBindings and each LeaveRequests change update visibility and push
 * the list into a single adapter, which is created on first use and reused after that.
 */
using System;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Core.Modules.HR.LeaveManagement;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using Android.Views;
using Android.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers;

namespace BelteZo.Droid.Core.HR.LeaveManagement
{
	/// <summary>
	/// OnScrollChanged is the listener method of IOnScrollChangedListener; in this class it is also
	/// reached from the RecyclerView's ScrollChange handler.
	/// </summary>
	public class LeaveRequestHistoryFragment : FragmentBase<LeaveRequestsHistoryViewModel>, Android.Views.ViewTreeObserver.IOnScrollChangedListener
	{
		TextView _titleTextView;
		RecyclerView _leaveRequestRecyclerView;
		AppCompatImageView _leaveEmptyImageView;
		TextView _leaveEmptyTitleTextView;
		TextView _leaveTipsTextView;
		LinearLayout _noLeavesLayout;
		ButtonWithSpinner _requestLeaveButton;
		OffsetDecorator _offsetDecorator;
		MainMenuBottomOffsetDecorator _scrollDecorator;
		LeaveRequestsHistoryAdapter _transferHistoryAdapter;

		protected override int LayoutId => Resource.Layout.fragment_leaverequest_history;


		protected LeaveRequestHistoryFragment(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
		{
		}

        public LeaveRequestHistoryFragment()
        {
        }

		protected override void FindControls(View view)
		{
			base.FindControls(view);

			_titleTextView = view.FindViewById<TextView>(Resource.Id.titleTextView);
			_leaveRequestRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.leaveRequestRecyclerView);
			_leaveEmptyImageView = view.FindViewById<AppCompatImageView>(Resource.Id.leaveEmptyImageView);
			_leaveEmptyTitleTextView = view.FindViewById<TextView>(Resource.Id.leaveEmptyTitleTextView);
			_leaveTipsTextView = view.FindViewById<TextView>(Resource.Id.leaveTipsTextView);
			_noLeavesLayout = view.FindViewById<LinearLayout>(Resource.Id.noLeaveLayout);
			_requestLeaveButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.requestLeaveButton);
		}

        /// <summary>
        /// Clearing the cached controls before the base cleanup means that later calls hit the null
        /// checks in OnScrollChanged and UpdateLeaveRequestsRecyclerView instead of touching
        /// released views.
        /// </summary>
        public override void Cleanup()
        {
			_leaveRequestRecyclerView = null;
			_leaveEmptyImageView = null;
			_leaveEmptyTitleTextView = null;
			_leaveTipsTextView = null;
			_titleTextView = null;
			_requestLeaveButton = null;
			
			base.Cleanup();
        }

		public void OnScrollChanged()
		{
			if(_leaveRequestRecyclerView == null)
			{
				return;
			}

			// CanScrollVertically(1) returns false once the list cannot move any further down,
			// that is, when its last rows are in view.
			if (!_leaveRequestRecyclerView.CanScrollVertically(1))
			{
				int itemsCount = ViewModel?.LeaveRequests?.Count ?? 0;
				// More requests are asked for only when at least 10 are already loaded; with
				// fewer, nothing is fetched. Every scroll event that arrives while the list is at
				// the bottom fires the command again.
				if (itemsCount >= 10)
				{
					ViewModel?.LoadMoreAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
				}
			}
		}

		protected override void UpdateBindings()
		{
			base.UpdateBindings();

			UpdateLeaveRequestsRecyclerView();
		}

		protected override void SetupControls(View view)
		{
			base.SetupControls(view);

			ImageHelpers.SetImageResourceEx(_leaveEmptyImageView, Context, Resource.Drawable.ic_leave_request_empty);
			UIHelpers.SetText(_leaveEmptyTitleTextView, LocalizationHelpers.GetString("LeaveRequests_NoHistoryTitle"));
			UIHelpers.SetText(_leaveTipsTextView, LocalizationHelpers.GetString("LeaveRequests_NoHistorySubtitle"));
			UIHelpers.SetText(_titleTextView, LocalizationHelpers.GetString("LeaveRequests_LeaveHistory"));
			UIHelpers.SetText(_requestLeaveButton, LocalizationHelpers.GetString("LeaveRequests_RequestTitle"));

			SetupLeaveRequestsRecyclerView();
		}

		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();

			UIHelpers.BindClick(_requestLeaveButton, RequestLeaveButtonOnClick);

			if (_leaveRequestRecyclerView != null)
			{
				_leaveRequestRecyclerView.ScrollChange += HistoryRecyclerViewOnScrollChange;
			}
		}

		void RequestLeaveButtonOnClick(object sender, EventArgs e)
		{
			ViewModel?.ViewLeaveRequestAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
		}

        protected override void UnsubscribeFromViewEvents()
        {
            base.UnsubscribeFromViewEvents();

			UIHelpers.UnbindClick(_requestLeaveButton, RequestLeaveButtonOnClick);

			if (_leaveRequestRecyclerView != null)
			{
				_leaveRequestRecyclerView.ScrollChange -= HistoryRecyclerViewOnScrollChange;
			}
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
		{
			base.OnViewModelPropertyChanged(propertyName);

			if (propertyName == nameof(ViewModel.LeaveRequests))
			{
				UpdateLeaveRequestsRecyclerView();
			}
		}

        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);

			// The request button is hidden while busy and shown otherwise; a null busy state
			// counts as not busy.
			UIHelpers.SetVisible(_requestLeaveButton, !(isBusy ?? false));
        }

        #region Private methods

        void SetupLeaveRequestsRecyclerView()
		{
			if (_leaveRequestRecyclerView == null)
			{
				return;
			}

			var layoutManager = new LinearLayoutManager(Context);
			_leaveRequestRecyclerView.SetLayoutManager(layoutManager);


			// Decorators are added only when not yet created, because adding them again would
			// stack their offsets on every item.
			if (_offsetDecorator == null)
			{
				_offsetDecorator = new OffsetDecorator(Activity, 3);
				_leaveRequestRecyclerView.AddItemDecoration(_offsetDecorator);
			}

			if (_scrollDecorator == null)
			{
				_scrollDecorator = new MainMenuBottomOffsetDecorator(Activity);
				_leaveRequestRecyclerView.AddItemDecoration(_scrollDecorator);
			}
		}

		void UpdateLeaveRequestsRecyclerView()
		{
			// A null list counts as 0, so the empty panel shows and both the list and its title
			// are hidden.
			int leaveRequestsCount = ViewModel.LeaveRequests?.Count ?? 0;

			UIHelpers.SetVisible(_noLeavesLayout, leaveRequestsCount == 0);
			UIHelpers.SetVisible(_leaveRequestRecyclerView, leaveRequestsCount > 0);
			UIHelpers.SetVisible(_titleTextView, leaveRequestsCount > 0);

			if (_leaveRequestRecyclerView == null)
			{
				return;
			}

			// Unlike the balance grid, a single adapter is kept for the fragment's lifetime and
			// only its data is replaced.
			if (_transferHistoryAdapter == null)
			{
				_transferHistoryAdapter = new LeaveRequestsHistoryAdapter(Activity);
				_leaveRequestRecyclerView.SetAdapter(_transferHistoryAdapter);
			}

			_transferHistoryAdapter?.SetData(ViewModel?.LeaveRequests);
		}

		void HistoryRecyclerViewOnScrollChange(object sender, View.ScrollChangeEventArgs e)
		{
			OnScrollChanged();
		}

		#endregion
	}
}
