/*
 * Shows the mobile recharge screen: a horizontal strip of saved beneficiaries, a four-column grid
 * each of local and international operators, a promotion banner and a country picker.
 * UpdateBindings fills every part once, and OnViewModelPropertyChanged refreshes only the part
 * whose view-model property changed, building a fresh adapter each time. A one-second timer is
 * enabled once international operators arrive and the strip holds at least four beneficiaries. It
 * scrolls the strip forward, then back, then disposes itself, and a user drag disposes it early.
 * Grid cell width comes from the screen width minus the international grid's margins, padding and
 * column gaps.
 */
using System;
using System.Timers;
using Android.Widget;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Core.Modules.MobileRecharge.Beneficiaries;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Localization;
using BelteZo.Base.Monitoring;

namespace BelteZo.Droid.Core.MobileRecharge
{
	public class MobileRechargeBeneficiariesV2Fragment : FragmentBase<MobileRechargeBeneficiariesV2ViewModel>
	{
		/// <summary>
		/// Sets the column count of both grids, divides the width in CalculateCellSize, and sets
		/// the slider threshold: more than 3 beneficiaries.
		/// </summary>
		const int _gridSpanCount = 4;
		/// <summary>
		/// Passed through ConvertDpToPixelsByXdpi before use, so the gap subtracted between columns
		/// depends on screen density.
		/// </summary>
		const int _gridCellSpacing = 10;

		NestedRecyclerView _beneficiariesRecyclerView;
		LinearLayout _separatorLayout;
		RecyclerView _internationalOperatorsRecyclerView;
		ElriFen _beneficiariesProgressBar;
		AppCompatImageView _promotionImageView;
		LinearLayout _changeCountryLayout;
		AppCompatImageView _changeCountryImageView;
		TextView _changeCountryPrefixTextView;
		TextView _internationalRechargeTitleTextView;
		RecyclerView _localRechargeOperatorsRecyclview;
		TextView _localRechargeTitleTextView;

		/// <summary>
		/// Set to null once disposed. Every handler checks for null, so after a drag or a completed
		/// slide the animation never restarts for this view.
		/// </summary>
		System.Timers.Timer _beneficiarySliderTimer;
		/// <summary>
		/// False means the next tick scrolls forward. True means the next tick scrolls back and
		/// ends the timer. It is never reset to false.
		/// </summary>
		bool _beneficiarySlideInitiated;

		#region Constructor

		protected override bool ManualStart => true;
		protected override int LayoutId => Resource.Layout.mobile_recharge_beneficiaries_v2_fragment;

		public MobileRechargeBeneficiariesV2Fragment()
		{
		}

		protected MobileRechargeBeneficiariesV2Fragment(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
		{
		}

		public override void OnActivityResult(int requestCode, int resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			// Every activity result is forwarded to the view model, whatever the request or result
			// code. The returned task is not awaited.
			ViewModel?.OnModalResultAsync();
		}

		public override void Cleanup()
		{
			_beneficiariesRecyclerView = null;
			_separatorLayout = null;
			_internationalOperatorsRecyclerView = null;
			_localRechargeOperatorsRecyclview = null;
			_beneficiariesProgressBar = null;

			// Disposing the timer stops pending ticks from scrolling a view whose references were
			// just cleared.
			_beneficiarySliderTimer?.Dispose();
			_beneficiarySliderTimer = null;

			base.Cleanup();
		}

		#endregion

		#region Control(s) Setup

		protected override void FindControls(View view)
		{
			base.FindControls(view);

			_beneficiariesRecyclerView = view.FindViewById<NestedRecyclerView>(Resource.Id.bilart_beneficiaries_recyclerview);
			_separatorLayout = view.FindViewById<LinearLayout>(Resource.Id.mbft_seperator_layout);
			_internationalOperatorsRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.mbfrt_international_operators_recyclview);
			_beneficiariesProgressBar = view.FindViewById<ElriFen>(Resource.Id.bilart_progress_bar);
			_promotionImageView = view.FindViewById<AppCompatImageView>(Resource.Id.mbfs_promotion_image);
			_changeCountryLayout = view.FindViewById<LinearLayout>(Resource.Id.mbfrt_change_country_layout);
			_changeCountryImageView = view.FindViewById<AppCompatImageView>(Resource.Id.mbfrt_change_country_image_view);
			_changeCountryPrefixTextView = view.FindViewById<TextView>(Resource.Id.mbfrt_change_country_prefix_text_view);
			_internationalRechargeTitleTextView = view.FindViewById<TextView>(Resource.Id.mbfrt_title_textview);
			_localRechargeOperatorsRecyclview = view.FindViewById<RecyclerView>(Resource.Id.mbflr_operatores_recyclview);
			_localRechargeTitleTextView = view.FindViewById<TextView>(Resource.Id.mbtt_local_recharge_title_textview);
		}

		protected override void SetupControls(View view)
		{
			base.SetupControls(view);

			// Layout managers are set only here. The Update methods later just swap adapters on
			// these views.
			SetupBeneficiariesRecyclerView();
			SetupLocalRechargeOperatorsRecyclerView();
			SetupInternationalRechargeOperatorsRecyclerView();

			// The separator starts hidden. UpdateBeneficiaries shows it only when at least one
			// beneficiary exists.
			_separatorLayout.SetVisible(false);
			_localRechargeTitleTextView.SetText(LocalizationHelpers.GetString("MobileRecharge_Local_Title"));

			// Setup the beneficiaries slider timer
			_beneficiarySliderTimer = new System.Timers.Timer()
			{
				Interval = 1000 // One second
			};
		}

		#endregion

		#region Data Binding
		protected override void UpdateBindings()
		{
			base.UpdateBindings();

			// Beneficiaries are bound before international operators because
			// UpdateInternationalRechargeOperators reads the beneficiary adapter's ItemCount to
			// decide whether to start the slider.
			UpdateBeneficiaries();
			UpdateLocalRechargeOperators();
			UpdateInternationalRechargeOperators();
			UpdateCountry();

			SetIsBusy();
		}

		protected override void OnViewModelPropertyChanged(string propertyName)
		{
			base.OnViewModelPropertyChanged(propertyName);

			// Only the matching part is refreshed. Promotion is refreshed only through this path,
			// since UpdateBindings does not call UpdatePromotion.
			if (propertyName == nameof(ViewModel.Beneficiaries))
				UpdateBeneficiaries();
			else if (propertyName == nameof(ViewModel.IsBusy))
				SetIsBusy();
			else if (propertyName == nameof(ViewModel.Promotion))
				UpdatePromotion();
			else if (propertyName == nameof(ViewModel.Country))
				UpdateCountry();
			else if(propertyName == nameof(ViewModel.InternationalRechargeOperators))
				UpdateInternationalRechargeOperators();
			else if (propertyName == nameof(ViewModel.LocalRechargeOperators))
				UpdateLocalRechargeOperators();
		}
		#endregion

		#region Event Handlers
		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();

			_promotionImageView.BindClick(PromotionImageViewClick);
			_changeCountryLayout.BindClick(OnChangeCountryViewClick);

			// The handler is attached only if the timer still exists. Once a drag or the finished
			// slide has disposed it, later resubscriptions skip it.
			if (_beneficiarySliderTimer is not null)
				_beneficiarySliderTimer.Elapsed += DoOnBeneficiarySliderTimerElapsed;

			if (_beneficiariesRecyclerView is not null)
				_beneficiariesRecyclerView.ScrollChange += BeneficiariesRecyclerViewScrollChange;
		}

		protected override void UnsubscribeFromViewEvents()
		{
			_promotionImageView.UnbindClick(PromotionImageViewClick);
			_changeCountryLayout.UnbindClick(OnChangeCountryViewClick);

			if (_beneficiarySliderTimer is not null)
				_beneficiarySliderTimer.Elapsed -= DoOnBeneficiarySliderTimerElapsed;

			if (_beneficiariesRecyclerView is not null)
				_beneficiariesRecyclerView.ScrollChange -= BeneficiariesRecyclerViewScrollChange;

			base.UnsubscribeFromViewEvents();
		}

		void BeneficiariesRecyclerViewScrollChange(object sender, View.ScrollChangeEventArgs e)
		{
			// Only a finger drag cancels the slider. The timer's own SmoothScrollToPosition
			// reports the settling state, not dragging, so it does not stop itself.
			if (_beneficiariesRecyclerView?.ScrollState == RecyclerView.ScrollStateDragging && _beneficiarySliderTimer is not null)
			{
				_beneficiarySliderTimer?.Stop();
				_beneficiarySliderTimer?.Dispose();
				_beneficiarySliderTimer = null;
			}
		}

		void DoOnBeneficiarySliderTimerElapsed(object sender, ElapsedEventArgs e)
		{
			// System.Timers.Timer raises Elapsed on a thread-pool thread, so scrolling and
			// teardown are sent to the UI thread. With no Activity attached, the tick does
			// nothing.
			Activity?.RunOnUiThread(() =>
			{
				// The first tick, one second after enabling, scrolls forward and sets the flag.
				// The second tick, a second later, scrolls back and disposes the timer, so the
				// slide plays once.
				if (!_beneficiarySlideInitiated)
				{
					_beneficiariesRecyclerView?.SmoothScrollToPosition(3); // We want half the list to start with
					_beneficiarySlideInitiated = true;
				}
				else
				{
					_beneficiariesRecyclerView?.SmoothScrollToPosition(0); // Back to first item
					_beneficiarySliderTimer?.Stop();
					_beneficiarySliderTimer?.Dispose();
					_beneficiarySliderTimer = null;
				}
			});
		}

		#endregion

		#region Setup RecyclerViwer(s)

		void SetupBeneficiariesRecyclerView()
		{
			if (_beneficiariesRecyclerView is null)
				return;

			// The strip scrolls horizontally, in normal (not reversed) order.
			LinearLayoutManager linearLayoutManager = new LinearLayoutManager(Context, LinearLayoutManager.Horizontal, false);
			_beneficiariesRecyclerView.SetLayoutManager(linearLayoutManager);
		}

		void SetupLocalRechargeOperatorsRecyclerView()
		{
			if (_localRechargeOperatorsRecyclview is null)
				return;

			// This column count must match the divisor in CalculateCellSize, or cells will not
			// fill the row exactly.
			GridLayoutManager layoutManager = new GridLayoutManager(Activity, _gridSpanCount);
			_localRechargeOperatorsRecyclview.SetLayoutManager(layoutManager);
		}

		void SetupInternationalRechargeOperatorsRecyclerView()
		{
			if (_internationalOperatorsRecyclerView is null)
				return;

			GridLayoutManager layoutManager = new GridLayoutManager(Activity, _gridSpanCount);
			_internationalOperatorsRecyclerView.SetLayoutManager(layoutManager);
		}

		#endregion

		#region Data Binding

		void UpdateBeneficiaries()
		{
			// A null list returns and leaves the previous state. An empty list hides both the
			// strip and the separator.
			if (_beneficiariesRecyclerView is null || ViewModel?.Beneficiaries is null)
				return;

			var isAny = ViewModel?.Beneficiaries?.Count > 0;

			_beneficiariesRecyclerView.SetVisible(isAny, false);
			_separatorLayout.SetVisible(isAny, false);

			// A new adapter replaces the old one on every change, instead of calling SetData on
			// the existing one.
			MobileRechargeBeneficiariesV2Adapter adapter = new MobileRechargeBeneficiariesV2Adapter(Activity);
			adapter.SetData(ViewModel?.Beneficiaries, ViewModel?.SelectBeneficiaryAsyncCommand);
			_beneficiariesRecyclerView.SetAdapter(adapter);
		}

		void UpdateLocalRechargeOperators()
		{
			if (_localRechargeOperatorsRecyclview is null || ViewModel?.LocalRechargeOperators is null)
				return;

			// Both grids use the cell size measured from the international grid's margins and
			// padding.
			var mobileRechargeOperatorAdapter = new MobileRechargeOperatorAdapter(Activity, CalculateCellSize());
			mobileRechargeOperatorAdapter.SetData(ViewModel?.LocalRechargeOperators, ViewModel?.SelectMobileRechargeOperatorAsyncCommand);
			_localRechargeOperatorsRecyclview.SetAdapter(mobileRechargeOperatorAdapter);

			_localRechargeTitleTextView.SetVisible(true, false);
		}

		void UpdateInternationalRechargeOperators()
		{
			if (_internationalOperatorsRecyclerView is null || ViewModel.InternationalRechargeOperators is null)
				return;

			var mobileRechargeOperatorAdapter = new MobileRechargeOperatorAdapter(Activity, CalculateCellSize());
			mobileRechargeOperatorAdapter.SetData(ViewModel?.InternationalRechargeOperators, ViewModel?.SelectMobileRechargeOperatorAsyncCommand);
			_internationalOperatorsRecyclerView.SetAdapter(mobileRechargeOperatorAdapter);

			_changeCountryLayout.SetVisible(true, false);

			// Slide beneficiaries if required
			if (_beneficiariesRecyclerView?.GetAdapter()?.ItemCount > _gridSpanCount - 1 && _beneficiarySliderTimer is not null)
				_beneficiarySliderTimer.Enabled = true;
		}

		void UpdatePromotion()
		{
			// A null, empty or whitespace URL leaves the banner as it is.
			if (String.IsNullOrWhiteSpace(ViewModel?.Promotion?.PromotionImageUrl))
				return;

			_promotionImageView.SetImageResourceEx(Context, ViewModel?.Promotion?.PromotionImageUrl, ImageUrlTypes.Url);
			_promotionImageView.SetVisible(true, false);
		}
		#endregion

		#region Event Handlers
		void PromotionImageViewClick(object sender, EventArgs e)
		{
			// A banner tap only logs an analytics event. It does not navigate anywhere.
			MonitoringHelpers.LogEvent("v2_recharge_promo_banner_click", null);
		}

		void OnChangeCountryViewClick(object sender, EventArgs e)
		{
			// The view model's error handler is passed along with the command, and the call is not
			// awaited.
			ViewModel?.ChangeCountryAsyncCommand?.ExecuteSafeAsync(ViewModel.ErrorHandler);
		}

		void SetIsBusy()
		{
			// Show receives a nullable bool, which is null when there is no view model.
			_beneficiariesProgressBar?.Show(ViewModel?.IsBusy);
		}

		void UpdateCountry()
		{
			// The three-letter code labels the picker, and the two-letter code is used below for
			// the flag lookup.
			_changeCountryPrefixTextView?.SetText(ViewModel?.Country?.Code3 ?? "");

			int countryIconResourceId = ResourceHelpers.GetCountryFlagResourceId(Context, ViewModel?.Country?.Code2);
			_changeCountryImageView?.SetImageResourceEx(Context, countryIconResourceId);

			// With no country, string.Format renders the null argument as empty text, and the line
			// below then hides the title.
			_internationalRechargeTitleTextView.SetText(string.Format(LocalizationHelpers.GetString("MobileRecharge_Intl_Title"), ViewModel?.Country?.Name));

			// Hide/Show the layout associated to the RecyclerVies that shows the international operators list
			_internationalRechargeTitleTextView.SetVisible(ViewModel?.Country is not null, false);
		}
		#endregion

		/// <summary>
		/// Integer width per grid cell. For example, a 1080 px screen, 16+16 px margins, no padding
		/// and 30 px spacing give (1080 − 32 − 30×3) / 4 = 958 / 4 = 239 after truncation.
		/// </summary>
		int CalculateCellSize()
		{
			var displaySize = DisplayHelpers.GetDisplaySize(Activity);
			int screenWidth = displaySize.Width;

			// The cast requires the international grid to sit inside a LinearLayout. Any other
			// parent type throws InvalidCastException.
			var itemLayoutParams = (LinearLayout.LayoutParams)_internationalOperatorsRecyclerView.LayoutParameters;
			int itemLayoutMarginLeft = itemLayoutParams.LeftMargin;
			int itemLayoutMarginRight = itemLayoutParams.RightMargin;
			int itemLayoutMargin = itemLayoutMarginLeft + itemLayoutMarginRight;

			var recyclerViewPadding = _internationalOperatorsRecyclerView.PaddingLeft + _internationalOperatorsRecyclerView.PaddingRight;

			var totalMarginPadding = itemLayoutMargin + recyclerViewPadding;
			var totalGridSpacing = DisplayHelpers.ConvertDpToPixelsByXdpi(Activity, _gridCellSpacing);

			return (screenWidth - totalMarginPadding - (totalGridSpacing * (_gridSpanCount - 1))) / _gridSpanCount;
		}
	}
}
