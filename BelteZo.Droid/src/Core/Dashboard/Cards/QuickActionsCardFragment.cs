/*
 * Shows the dashboard quick actions in a four-column grid whose cell width is computed from the
 * screen width, the margins, the padding and the spacing. A show-more toggle switches the grid
 * between a full height derived from the row count and a fixed 200 dp height, and logs each switch
 * as a monitoring event. Each QuickActions change builds a new adapter with the current data and
 * the select command. The busy state is forwarded to the current adapter together with the view
 * model's IsBusyDeepLink.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Monitoring;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Droid.Base;
using BelteZo.Droid.Core.DashboardMiddleNav;
using BelteZo.Droid.Core.MobileRecharge.LocalRecharge;
using AndroidX.ConstraintLayout.Widget;
using System.Linq;

namespace BelteZo.Droid.Core.Dashboard.Cards
{
	public class QuickActionsCardFragment: FragmentBase<QuickActionsCardViewModel>
	{
		const int _gridSpanCount = 4;
		const int _gridCellSpacing = 10;
		const int _quickActionHeight = 95;
		/// <summary>
		/// Records which of the two heights is applied; it starts false, which matches the
		/// show-more text set in SetupControls.
		/// </summary>
		bool _isExpanded;
		RecyclerView _quickActionsRecyclerView;
		GridSpacingItemDecoration _quickActionsItemsDecorator;
		LinearLayout _showMoreLayout;
		TextView _showMoreTextView;
		AppCompatImageView _showMoreImageView;
		QuickActionsAdapter _quickActionsAdapter;

		protected override int LayoutId => Resource.Layout.control_middle_nav;

		public QuickActionsCardFragment()
		{
		}

		/// <summary>
		/// The JNI constructor lets the runtime create a managed wrapper around an existing Java
		/// object.
		/// </summary>
		protected QuickActionsCardFragment(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
		{
		}

		protected override void FindControls(View view)
		{
			base.FindControls(view);

			_quickActionsRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.rcvFeature);
			_showMoreLayout = view.FindViewById<LinearLayout>(Resource.Id.show_more_layout);
			_showMoreTextView = view.FindViewById<TextView>(Resource.Id.show_more_txt_view);
			_showMoreImageView = view.FindViewById<AppCompatImageView>(Resource.Id.show_more_image_view);
		}

		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();

			_showMoreLayout.BindClick(ShowMoreClicked);
		}

		protected override void UnsubscribeFromViewEvents()
		{
			base.UnsubscribeFromViewEvents();

			_showMoreLayout.UnbindClick(ShowMoreClicked);
		}

		void ShowMoreClicked(object sender, EventArgs e)
		{
			if (!_isExpanded)
			{
				_isExpanded = true;

				MonitoringHelpers.LogEvent("middlenav_showmore_click", null);
				// The row count is the item count divided by four and rounded up: 10 items give 2
				// rows, plus 1 for the remainder of 2, so 3 rows and 285 dp. With no view model or
				// actions the count and height are 0.
				var itemCount = ViewModel?.QuickActions?.Count() ?? 0;
				var rowCount = itemCount / _gridSpanCount;
				if (itemCount % _gridSpanCount > 0)
				{
					rowCount++;
				}
				int height = rowCount * _quickActionHeight;
				// Only the height of the existing layout params changes, so margins and constraints
				// stay.
				_quickActionsRecyclerView.LayoutParameters.Height = DisplayHelpers.ConvertDpToPixels(Activity, height);
				// RequestLayout is needed because changing LayoutParameters.Height alone does not
				// start a new layout pass.
				_quickActionsRecyclerView.RequestLayout();
				_showMoreTextView.SetText(LocalizationHelpers.GetString("MiddleNav_ShowLess"));
				_showMoreImageView.SetImageResourceEx(Activity, Resource.Drawable.arrow_up_outline);
				return;
			}

			_isExpanded = false;
			MonitoringHelpers.LogEvent("middlenav_showless_click", null);
			// Collapsing always uses a fixed 200 dp, whatever the item count.
			_quickActionsRecyclerView.LayoutParameters.Height = DisplayHelpers.ConvertDpToPixels(Activity, 200);
			_quickActionsRecyclerView.RequestLayout();
			_showMoreTextView.SetText(LocalizationHelpers.GetString("MiddleNav_ShowMore"));
			_showMoreImageView.SetImageResourceEx(Activity, Resource.Drawable.arrow_down_outline);
		}

		protected override void SetupControls(View view)
		{
			base.SetupControls(view);

			_showMoreTextView.SetText(LocalizationHelpers.GetString("MiddleNav_ShowMore"));
			// The layout manager is set first, so the adapter set in the next call is laid out as
			// a four-column grid.
			SetupQuickActionsRecyclerView();
			UpdateQuickActionsRecyclerView();
		}

		protected override void OnViewModelPropertyChanged(string propertyName)
		{
			base.OnViewModelPropertyChanged(propertyName);

			if (propertyName == nameof(QuickActionsCardViewModel.QuickActions))
			{
				UpdateQuickActionsRecyclerView();
			}
		}

        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);

			var isBusyState = isBusy ?? false;
			// A null busy state counts as not busy, and the adapter receives it together with
			// IsBusyDeepLink.
			var busyDeepLink = ViewModel?.IsBusyDeepLink;

			_quickActionsAdapter?.SetIsBusy(busyDeepLink, isBusyState);
        }

		void SetupQuickActionsRecyclerView()
		{
			if (_quickActionsRecyclerView is null)
			{
				return;
			}

			var layoutManager = new GridLayoutManager(Activity, _gridSpanCount);
			_quickActionsRecyclerView.SetLayoutManager(layoutManager);
		}

		int CalculateCellSize()
		{
			var displaySize = DisplayHelpers.GetDisplaySize(Activity);
			var screenWidth = displaySize.Width;
			// The cast requires the list's parent to be a ConstraintLayout; other layout params
			// would throw InvalidCastException.
			var layoutParams = (ConstraintLayout.LayoutParams)_quickActionsRecyclerView.LayoutParameters;
			int leftMargin = layoutParams.LeftMargin;
			int rightMargin = layoutParams.RightMargin;
			int sideMargins = leftMargin + rightMargin;
			int itemOffset = _quickActionsRecyclerView.PaddingLeft + _quickActionsRecyclerView.PaddingRight;
			int itemMargins = sideMargins + itemOffset;
			// The spacing constant is converted from dp to pixels, then subtracted from pixel
			// widths.
			int cellSpace = DisplayHelpers.ConvertDpToPixelsByXdpi(Activity, _gridCellSpacing);
			int gridCellCount = _gridSpanCount;
			// Width left after the margins, the padding and three gaps is split four ways with
			// integer division: a 1080 px screen, 40 px of margins and padding and 30 px spacing
			// give (1080 - 40 - 90) / 4 = 237 px.
			return ((screenWidth - (itemMargins) - (cellSpace * (gridCellCount - 1))) / gridCellCount);
		}

		void UpdateQuickActionsRecyclerView()
		{
			if (_quickActionsRecyclerView is null || ViewModel?.QuickActions is null)
			{
				return;
			}

			// A new adapter is built on every update, so the cell size is recomputed from the
			// current screen each time.
			_quickActionsAdapter = new QuickActionsAdapter(Activity, CalculateCellSize());
			// The toggle appears only for more than eight actions, that is, more than two full
			// rows of four.
			_showMoreLayout.SetVisible(ViewModel?.QuickActions?.Count > 8);
			_quickActionsAdapter.SetData(ViewModel?.QuickActions, ViewModel?.SelectQuickActionAsyncCommand);
			_quickActionsRecyclerView.SetAdapter(_quickActionsAdapter);
		}
	}
}
