/*
 * Portrait screen that compares this app's transfer rates with exchange-house rates. It has two
 * RecyclerViews, each filled by a MoneyTransferRateComparisonAdapter, a saving-amount line, and a
 * send-money button that starts ContinueAsyncCommand. SetupControls fills the fixed labels and
 * button text and configures layout managers and spacing. The list data and the saving amount
 * arrive later through view model property changes, and each update replaces the matching view's
 * content.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

using View = Android.Views.View;

namespace BelteZo.Droid.Core.MoneyTransfer
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class MoneyTransferRateComparisonActivity : ActivityBase<MoneyTransferRateComparisonViewModel>
	{
		private ButtonWithSpinner? _sendMoneyButton;
		private TextView? _titleTextView;
		private TextView? _bankExchangeHouseTextView;
		private TextView? _savingTextView;
		private RecyclerView? _draraRixRecyclerView;
		private TextView? _symbolTextView;
		private RecyclerView? _exchangeHouseRecyclerView;
		/// <summary>
		/// A single decorator instance is created once and added to both recycler views.
		/// </summary>
		private OffsetDecorator? _offsetDecorator;
		protected override int StatusBarColorResourceId => Resource.Color.primaryColor;
		protected override int LayoutId => Resource.Layout.money_transfer_rate_comparison;
		protected override int GetToolbarLayoutId() => Resource.Layout.money_transfer_rate_comparison_toolbar;

		protected override void FindControls()
		{
			base.FindControls();

		   _sendMoneyButton = FindViewById<ButtonWithSpinner>(Resource.Id.moneyTransfer_rateComparison_sendMoneyButton);
		   _titleTextView = FindViewById<TextView>(Resource.Id.moneyTransfer_rateComparison_title);
		   _bankExchangeHouseTextView = FindViewById<TextView>(Resource.Id.moneyTransfer_rateComparison_bank_exchange_house_names);
		   _savingTextView = FindViewById<TextView>(Resource.Id.moneyTransfer_rateComparison_saving_text);
		   _draraRixRecyclerView = FindViewById<RecyclerView>(Resource.Id.moneyTransfer_rateComparison_drararix_recyclerView);
		   _exchangeHouseRecyclerView = FindViewById<RecyclerView>(Resource.Id.moneyTransfer_rateComparison_exchange_houses_recyclerView);
		   _symbolTextView = FindViewById<TextView>(Resource.Id.moneyTransfer_rateComparison_symbol);
		}

		protected override void SetupControls()
		{
			base.SetupControls();

			SetupLabel();
			SetupButton();
			SetupRecyclerView();
		}

		protected override void OnViewModelPropertyChanged(string? propertyName)
		{
			base.OnViewModelPropertyChanged(propertyName);

			// Each of the three properties routes to its own update method; any other property
			// name is ignored here.
			if (propertyName == nameof(ViewModel.MoneyTransferDraraRixRatesDetails))
			{
				UpdateDraraRixRatesTableViewData();
			}
			else if (propertyName == nameof(ViewModel.MoneyTransferExchangeHouseRatesDetails))
			{
				UpdateExchangeHouseRatesTableViewData();
			}
			else if (propertyName == nameof(ViewModel.SavingAmount))
			{
				UpdateSavingAmount();
			}
		}
		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();

			_sendMoneyButton?.BindClick(OnSendMoneyButtonClickEvent);
		}
		protected override void UnsubscribeFromViewEvents()
		{
			base.UnsubscribeFromViewEvents();

			_sendMoneyButton?.UnbindClick(OnSendMoneyButtonClickEvent);
		}
		private void OnSendMoneyButtonClickEvent(object? sender, EventArgs e)
		{
			ViewModel?.ContinueAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
		}

		private void SetupButton()
		{
			_sendMoneyButton?.SetText(LocalizationHelpers.GetString("MoneyTransfer_DashboardCard_SendMoneyNow")); 
		}

		private void SetupLabel()
		{
			// The title and subtitle strings are joined with a newline and shown in one text view.
			_titleTextView?.SetText(LocalizationHelpers.GetString("MT_Dashboard_RateComparisonTitle") + Environment.NewLine + LocalizationHelpers.GetString("MT_Dashboard_RateComparisonSubTitle"));
			_symbolTextView?.SetText("🎉"); 
			_bankExchangeHouseTextView?.SetText(LocalizationHelpers.GetString("MT_RateComparison_BankText") + Environment.NewLine
				+ LocalizationHelpers.GetString("MT_RateComparison_ExchangeText"));
		}
		
		private void UpdateDraraRixRatesTableViewData()
		{
			if (ViewModel?.MoneyTransferDraraRixRatesDetails is null || _draraRixRecyclerView is null)
			{
				return;
			}
		
			// Each update builds a fresh adapter. The true flag marks the app's own rates, so its
			// Fee and Total rows get the purple highlight in the view holder.
			var adapter = new MoneyTransferRateComparisonAdapter(this);
			adapter.SetData(ViewModel?.MoneyTransferDraraRixRatesDetails, true);
			_draraRixRecyclerView.SetAdapter(adapter);
		}
		
		/// <summary>
		/// If the DraraRix list is not found, the method returns before configuring anything, so
		/// the exchange-house list also gets no layout manager.
		/// </summary>
		private  void SetupRecyclerView()
		{
			if(_draraRixRecyclerView is null) 
			{
				return;
			}
		
			var layoutManager = new LinearLayoutManager (this);
			_draraRixRecyclerView.SetLayoutManager(layoutManager);
		
			// The null check means repeated setup calls add the decorator to the DraraRix list
			// only once.
			if(_offsetDecorator is null)
			{
				_offsetDecorator = new OffsetDecorator(this, 3);
				_draraRixRecyclerView.AddItemDecoration(_offsetDecorator);
			 }
		
			if(_exchangeHouseRecyclerView is null)
			{
				return;
			}

			var exchangeHouseLayoutManager = new LinearLayoutManager (this);
			_exchangeHouseRecyclerView.SetLayoutManager(exchangeHouseLayoutManager);
			_exchangeHouseRecyclerView.AddItemDecoration(_offsetDecorator);
		}

		private void UpdateExchangeHouseRatesTableViewData()
		{
			if (ViewModel?.MoneyTransferExchangeHouseRatesDetails is null || _exchangeHouseRecyclerView is null)
			{
				return;
			}
		
			var adapter = new MoneyTransferRateComparisonAdapter(this);
			// false selects the gray styling for the Fee and Total rows of the exchange-house
			// list.
			adapter.SetData(ViewModel?.MoneyTransferExchangeHouseRatesDetails, false);
			_exchangeHouseRecyclerView.SetAdapter(adapter);
		}

		private void UpdateSavingAmount()
		{
			// SavingAmount fills the localized template's format item; if ViewModel is null,
			// string.Format renders the null argument as an empty string.
			_savingTextView?.SetText(
				string.Format(LocalizationHelpers.GetString("MT_RateComparison_SavingText"), ViewModel?.SavingAmount));
		}
	}
}
