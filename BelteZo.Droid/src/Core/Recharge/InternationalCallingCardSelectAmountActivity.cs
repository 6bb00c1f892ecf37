/*
 * Lets the user pick a calling-card amount from a list of products. The card's current balance is
 * shown when it is available, and a progress view is shown while the view model is busy.
 * SetupControls configures the list once with its layout manager and two item decorations, and
 * sets the fixed labels. UpdateBindings and OnViewModelPropertyChanged then refresh the balance,
 * products and busy state from the view model. Choosing a product is handed to the view model's
 * SelectProductAsyncCommand through the adapter.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Modules.MobileRecharge.InternationalCallingCards;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Models.Api;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.Recharge
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class InternationalCallingCardSelectAmountActivity : ActivityBase<InternationalCallingCardSelectAmountViewModel>
	{
		private TextView _currentBalanceTextView;
		private RecyclerView _recyclerView;
		private OffsetDecorator _offsetDecorator;
		private ElriFen _progressBar;
        private TextView _currentBalanceValueTextView;
        private TextView _selectTextView;
        private MainMenuBottomOffsetDecorator _scrollDecorator;

        protected override int LayoutId => Resource.Layout.activity_international_calling_card_select_amount;

		protected override int StatusBarColorResourceId => Resource.Color.background_light;

		protected override string MainMenuItem => "/mobilerecharge";

		public InternationalCallingCardSelectAmountActivity()
		{
		}

		public InternationalCallingCardSelectAmountActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
		{
		}

		protected override void FindControls()
		{
			base.FindControls();

			_currentBalanceTextView = FindViewById<TextView>(Resource.Id.currentBalanceTextView);
			_recyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);
			_progressBar = FindViewById<ElriFen>(Resource.Id.progressBar);
            _currentBalanceValueTextView = FindViewById<TextView>(Resource.Id.currentBalanceValueTextView);
            _selectTextView = FindViewById<TextView>(Resource.Id.selectTextView);
        }

		protected override void SetupControls()
		{
			base.SetupControls();

			SetupProductsRecyclerView();

			_selectTextView?.SetText(Localization.LocalizationHelpers.GetString("MobileRecharge_Details_SelectAmount"));
			_currentBalanceTextView?.SetText(Localization.LocalizationHelpers.GetString("CurrentBalance") + ": ");
		}

		protected override void UpdateBindings()
		{
			base.UpdateBindings();

			UpdateCurrentBalance();
			UpdateProducts();
			SetIsBusy();
		}

		protected override void OnViewModelPropertyChanged(string propertyName)
		{
			base.OnViewModelPropertyChanged(propertyName);

			if (propertyName == nameof(ViewModel.CurrentBalance))
			{
				UpdateCurrentBalance();
			}
			else if (propertyName == nameof(ViewModel.Products))
			{
				UpdateProducts();
			}
            else if (propertyName == nameof(ViewModel.IsBusy))
			{
				SetIsBusy();
			}
		}

		protected override void Cleanup()
		{
			_currentBalanceTextView = null;
			_recyclerView = null;
			_progressBar = null;
            _currentBalanceValueTextView = null;
            _selectTextView = null;

            base.Cleanup();
		}

		private void SetupProductsRecyclerView()
		{
			if (_recyclerView == null)
			{
				return;
			}

			LinearLayoutManager layoutManager = new LinearLayoutManager(this);
			_recyclerView.SetLayoutManager(layoutManager);

			// Each of the two decorations is added at most once; without these guards a repeated
			// setup would stack further offsets on top of the existing ones.
			if (_offsetDecorator == null)
			{
				_offsetDecorator = new OffsetDecorator(this, 3);
				_recyclerView.AddItemDecoration(_offsetDecorator);
			}

            if (_scrollDecorator == null)
            {
                _scrollDecorator = new MainMenuBottomOffsetDecorator(this);
                _recyclerView.AddItemDecoration(_scrollDecorator);
            }
        }

		private void UpdateProducts()
		{
			if (_recyclerView == null)
			{
				return;
			}

			// A new adapter is created and set on every Products change; a null Products list or
			// command is passed to SetData as it is.
			var adapter = new InternationalCallingCardsAdapter(this);

			adapter.SetData(
				ViewModel?.Products,
				ViewModel?.SelectProductAsyncCommand);

			_recyclerView.SetAdapter(adapter);
		}

		private void UpdateCurrentBalance()
		{
			// The balance shows only when both conditions hold: CardStatus matches "Active"
			// through EqualsCI, and IsSubscribedToBalanceEnquiry is true. Comparing with == true
			// turns any null view model, balance or status into false. Example: status "Active"
			// with subscription false hides both the label and the value.
			bool currentBalanceIsSet = ViewModel?.CurrentBalance?.CardStatus?.EqualsCI("Active") == true && ViewModel?.CurrentBalance?.IsSubscribedToBalanceEnquiry == true;

			// The label and the value share one visibility, so the "CurrentBalance: " prefix never
			// appears without an amount.
			_currentBalanceTextView?.SetVisible(currentBalanceIsSet, false);
			_currentBalanceValueTextView?.SetVisible(currentBalanceIsSet, false);

			if (currentBalanceIsSet)
			{
				// A missing BalanceAmount becomes 0 here; the amount is formatted with 2 and the
				// currency text "AED" into a char sequence, which is why SetTextFormatted is used.
				var result = CardBalanceHelpers.GetFormattedMoneyTransferCardBalance(
					this,
					ViewModel?.CurrentBalance?.BalanceAmount ?? 0,
					2,
					"AED");

				_currentBalanceValueTextView?.SetTextFormatted(result);
			}
		}

		private void SetIsBusy()
		{
			// A null view model counts as not busy, so the progress view is hidden.
			bool isBusy = ViewModel?.IsBusy == true;

			_progressBar?.Show(isBusy);
		}
	}
}
