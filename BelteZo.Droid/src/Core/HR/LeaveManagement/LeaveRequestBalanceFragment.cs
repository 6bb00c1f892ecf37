/*
 * Shows leave balances in a two-column grid, with a button below it that starts a leave request.
 * The base lifecycle hooks find and configure the controls for each view. After that,
 * UpdateBindings and every LeavesBalance change rebuild the grid adapter from the view model. Cell
 * width comes from the screen width minus the list's margins, padding and cell spacing. For that
 * reason the span count and spacing constants here must match the grid layout manager and the
 * spacing decoration set up in SetupBalanceRecyclerView.
 */
using System;
using AndroidX.RecyclerView.Widget;
using BelteZo.Core.Modules.HR.LeaveManagement;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Core.MobileRecharge.LocalRecharge;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Base.Utilities;
using Android.Views;
using Android.Widget;
using BelteZo.Core.Helpers;

namespace BelteZo.Droid.Core.HR.LeaveManagement
{
	public class LeaveRequestBalanceFragment : FragmentBase<LeaveRequestsBalanceViewModel>
	{
		TextView _titleTextView;
		RecyclerView _balanceRecycleView;
		ButtonWithSpinner _continueButton;
			
		GridSpacingItemDecoration _balanceItemDecoration;
		/// <summary>
		/// Both constants feed the layout manager, the spacing decoration and the cell width
		/// calculation; changing them in one place only makes cells wider or narrower than the grid
		/// leaves room for.
		/// </summary>
		const int AmountsGridSpanCount = 2;
		const int AmountsGridCellSpacing = 10;
		protected override int LayoutId => Resource.Layout.fragment_leaverequest_balance;

		public LeaveRequestBalanceFragment()
		{
		}

		protected LeaveRequestBalanceFragment(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
		{
		}

		protected override void UpdateBindings()
		{
			base.UpdateBindings();

			UpdateBalanceRecyclerView();
		}

		protected override void FindControls(View view)
		{
			base.FindControls(view);

			_titleTextView = view.FindViewById<TextView>(Resource.Id.titleTextView);
			_balanceRecycleView = view.FindViewById<RecyclerView>(Resource.Id.balanceRecycleView);
			_continueButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.continueButton);
		}

		protected override void SetupControls(View view)
		{
			base.SetupControls(view);

			UIHelpers.SetText(_continueButton, LocalizationHelpers.GetString("LeaveRequests_RequestLeaveButton"));

			UIHelpers.SetText(_titleTextView, LocalizationHelpers.GetString("LeaveRequests_LeaveBalanceTitle"));

			SetupBalanceRecyclerView();
		}

		protected override void OnViewModelPropertyChanged(string propertyName)
		{
			base.OnViewModelPropertyChanged(propertyName);

			if (propertyName == nameof(ViewModel.LeavesBalance))
			{
				UpdateBalanceRecyclerView();
			}
		}

		/// <summary>
		/// The busy state is shown only through the continue button's own spinner, and the base
		/// implementation is not called.
		/// </summary>
		protected override void SetIsBusyViewState(bool? isBusy)
		{
			if (_continueButton != null)
			{
				_continueButton.SetIsBusy(isBusy);
			}
		}


		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();

			UIHelpers.BindClick(_continueButton, ContinueButtonOnClick);
		}

		protected override void UnsubscribeFromViewEvents()
		{
			UIHelpers.UnbindClick(_continueButton, ContinueButtonOnClick);

			base.UnsubscribeFromViewEvents();
		}

		#region Private methods

		void UpdateBalanceRecyclerView()
		{
			if (_balanceRecycleView == null)
			{
				return;
			}

			// A new adapter is built on every update with the current cell size, so no adapter
			// state carries over from one balance list to the next.
			var cellSize = CalculateCellSize();

			var balanceAdapter = new LeaveRequestsBalanceAdapter(Activity, cellSize);
			balanceAdapter.SetData(ViewModel?.LeavesBalance);

			_balanceRecycleView.SetAdapter(balanceAdapter);

			// The button is disabled only for a loaded but empty list; a null list leaves its
			// enabled state unchanged.
			if (ViewModel?.LeavesBalance != null)
			{
				if (ViewModel?.LeavesBalance.Count == 0 && _continueButton != null)
				{
					_continueButton.Enabled = false;
				}
			}
		}

		int CalculateCellSize()
		{
			var displaySize = DisplayHelpers.GetDisplaySize(Activity);

			var adjustWidth = displaySize.Width;

			// The cast requires the RecyclerView's layout parameters to be LinearLayout
			// parameters, so the list must sit directly inside a LinearLayout or this line throws.
			var layoutParams = (Android.Widget.LinearLayout.LayoutParams)_balanceRecycleView.LayoutParameters;

			// calculate offsets from recyclerview padding and margins
			var marginsOffset = layoutParams.LeftMargin + layoutParams.RightMargin;
			var paddingOffset = _balanceRecycleView.PaddingLeft + _balanceRecycleView.PaddingRight;
			var totalOffset = marginsOffset + paddingOffset;

			// calculate spacing between cells
			var itemSpacing = DisplayHelpers.ConvertDpToPixelsByXdpi(Activity, AmountsGridCellSpacing);

			// Example: a 1080 px screen, 40 px of margins plus padding and 30 px spacing give
			// (1080 - 40 - 60 - 1) / 2 = 489 px per cell, with integer division dropping any
			// remainder.
			return (adjustWidth - totalOffset - (itemSpacing * (AmountsGridSpanCount)) - 1) / AmountsGridSpanCount;
		}

		void ContinueButtonOnClick(object sender, EventArgs e)
		{
			ViewModel?.RequestLeaveAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
		}

		void SetupBalanceRecyclerView()
		{
			if (_balanceRecycleView == null)
			{
				return;
			}

			var gridLayoutManager = new GridLayoutManager(Activity, AmountsGridSpanCount, GridLayoutManager.Vertical, false);

			_balanceRecycleView.SetLayoutManager(gridLayoutManager);

			// The layout manager is simply replaced on each setup, but the decoration is added
			// only once, because a second decoration would add its spacing again.
			if (_balanceItemDecoration == null)
			{
				_balanceItemDecoration = new GridSpacingItemDecoration(Activity, AmountsGridSpanCount, AmountsGridCellSpacing, false);
				_balanceRecycleView.AddItemDecoration(_balanceItemDecoration);
			}
		}
		#endregion
	}
}
