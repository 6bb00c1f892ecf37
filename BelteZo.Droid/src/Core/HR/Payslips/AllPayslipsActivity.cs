/*
 * Lists the payslips held by AllPayslipsViewModel. Setup shows the progress bar, gives the list
 * its layout manager and decorations, and writes the fixed localized texts. UpdateBindings and
 * every change of AllPayslips rebuild the adapter and recompute which layout is visible. While the
 * view model is busy, both the empty layout and the list layout are hidden and only the progress
 * bar shows. When it is idle, zero payslips show the empty layout and one or more show the list. A
 * change of LoadingPayslip shows or hides the progress bar directly.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;

using BelteZo.Core.Modules.HR.Payslips;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.HR.Payslips
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class AllPayslipsActivity : ActivityBase<AllPayslipsViewModel>
	{
		#region Private Fields

		private TextView _payslipsDescriptionTextView;
		private RecyclerView _allPayslipsRecyclerView;
		private LinearLayout _emptyLayout;
		private LinearLayout _payslipsLayput;
		private TextView _noPayslipsTitleTextView;
		private TextView _noPayslipsSubtitleTextView;
		private AppCompatImageView _noPayslipsImageView;
		/// <summary>
		/// Both decorators are kept after their first creation so repeated setup does not stack
		/// them on the list.
		/// </summary>
		private OffsetDecorator _offsetDecorator;
		private MainMenuBottomOffsetDecorator _scrollDecorator;
		private ElriFen _payslipsProgressBar;

		#endregion

		#region Protected Properties

		protected override int StatusBarColorResourceId => Resource.Color.primary20;
		protected override int LayoutId => Resource.Layout.activity_all_payslips;

		#endregion

		#region Override Methods

		protected override void Cleanup()
		{
			_payslipsDescriptionTextView = null;
			_allPayslipsRecyclerView = null;
			_emptyLayout = null;
			_payslipsLayput = null;
			_noPayslipsTitleTextView = null;
			_noPayslipsSubtitleTextView = null;
			_noPayslipsImageView = null;

			base.Cleanup();
		}

		protected override void FindControls()
		{
			base.FindControls();

			_payslipsDescriptionTextView = FindViewById<TextView>(Resource.Id.PayslipsDescriptionTextView);
			_allPayslipsRecyclerView = FindViewById<RecyclerView>(Resource.Id.AllPayslipsRecyclerView);
			_emptyLayout = FindViewById<LinearLayout>(Resource.Id.EmptyLayout);
			_payslipsLayput = FindViewById<LinearLayout>(Resource.Id.PayslipsLayput);
			_noPayslipsTitleTextView = FindViewById<TextView>(Resource.Id.NoPayslipsTitleTextView);
			_noPayslipsSubtitleTextView = FindViewById<TextView>(Resource.Id.NoPayslipsSubtitleTextView);
			_noPayslipsImageView = FindViewById<AppCompatImageView>(Resource.Id.NoPayslipsImageView);
			_payslipsProgressBar = FindViewById<ElriFen>(Resource.Id.PayslipsProgressBar);
		}

		protected override void SetupControls()
		{
			base.SetupControls();

			// Shown before any data is bound. UpdateViews and SetIsBusyViewState later set it from
			// IsBusy.
			_payslipsProgressBar?.Show(true);

			SetupPayslipsRecyclerView();
			SetupViews();
		}

		protected override void UpdateBindings()
		{
			base.UpdateBindings();

			UpdatePayslipsRecyclerView();
			UpdateViews();
		}

		protected override void SetIsBusyViewState(bool? isBusy)
		{
			base.SetIsBusyViewState(isBusy);

			// Visibility follows the view model's IsBusy rather than the isBusy argument, and a
			// null view model counts as not busy.
			var viewModelIsBusy = ViewModel?.IsBusy ?? false;

			_payslipsProgressBar?.Show(viewModelIsBusy);

			UpdateViews();
		}

		protected override void OnViewModelPropertyChanged(string propertyName)
		{
			base.OnViewModelPropertyChanged(propertyName);

			switch (propertyName)
			{
				case nameof(AllPayslipsViewModel.AllPayslips):
					UpdatePayslipsRecyclerView();
					UpdateViews();

					break;

				case nameof(AllPayslipsViewModel.LoadingPayslip):
					// Driven by LoadingPayslip instead of IsBusy, so a payslip load can show the
					// bar while the layouts stay as they are.
					_payslipsProgressBar?.Show(ViewModel?.LoadingPayslip);

					break;
			}
		}

		#endregion

		#region Private Methods

		private void UpdateViews()
		{
			// A null view model or a null list counts as zero payslips.
			var allPayslipsCount = ViewModel?.AllPayslips?.Count ?? 0;
			var viewModelIsBusy = ViewModel?.IsBusy ?? false;

			_payslipsProgressBar?.Show(viewModelIsBusy);

			// The two conditions never hold together. Busy hides both layouts, idle with 0
			// payslips shows only the empty layout, and idle with 3 payslips shows only the list
			// layout.
			UIHelpers.SetVisible(_emptyLayout, allPayslipsCount == 0 && viewModelIsBusy == false, false);
			UIHelpers.SetVisible(_payslipsLayput, allPayslipsCount > 0 && viewModelIsBusy == false, false);
		}

		private void SetupViews()
		{
			UIHelpers.SetText(_payslipsDescriptionTextView, LocalizationHelpers.GetString("HR_AllPaysplipsDescription"));
			UIHelpers.SetText(_noPayslipsTitleTextView, LocalizationHelpers.GetString("HR_NoPayslipsFoundTitle"));
			UIHelpers.SetText(_noPayslipsSubtitleTextView, LocalizationHelpers.GetString("HR_NoPaysplipsFoundSubtitle"));

			// The empty-state image reuses the unselected payslips drawable from the bottom
			// navigation.
			ImageHelpers.SetImageResourceEx(_noPayslipsImageView, this, Resource.Drawable.bottom_navigation_payslips_unselected);
		}

		private void SetupPayslipsRecyclerView()
		{
			if (_allPayslipsRecyclerView == null)
			{
				return;
			}

			// The layout manager is replaced on every call, while each decorator is added only on
			// its first creation.
			var layoutManager = new LinearLayoutManager(this);

			_allPayslipsRecyclerView.SetLayoutManager(layoutManager);

			if (_offsetDecorator == null)
			{
				_offsetDecorator = new OffsetDecorator(this, 3);
				_allPayslipsRecyclerView.AddItemDecoration(_offsetDecorator);
			}

			if (_scrollDecorator == null)
			{
				_scrollDecorator = new MainMenuBottomOffsetDecorator(this);
				_allPayslipsRecyclerView.AddItemDecoration(_scrollDecorator);
			}
		}

		private void UpdatePayslipsRecyclerView()
		{
			if (_allPayslipsRecyclerView == null)
			{
				return;
			}

			// A fresh adapter is made on each update. With a null view model it gets a null list
			// and shows no rows.
			var adapter = new PayslipsAdapter(this);

			adapter.SetData(ViewModel?.AllPayslips, ViewModel?.SelectPayslipAsyncCommand);

			_allPayslipsRecyclerView.SetAdapter(adapter);
		}

		#endregion
	}
}
