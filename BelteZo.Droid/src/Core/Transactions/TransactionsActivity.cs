/*
 * Shows a list of transactions under an optional current-balance line, with entries leading to
 * statements and payslips. The list adapter is created the first time transaction data is applied
 * and reused afterwards, receiving the view model's Transactions on each change and on
 * UpdateBindings. IsBusy drives a progress indicator, and CardBalance decides whether the balance
 * is shown. Scroll events arrive through ScrollChange on API 23 and above, or through the view
 * tree observer otherwise, and both end in OnScrollChanged. That method asks the view model to
 * load more once the list cannot scroll further down. Taps on the statements and payslips
 * containers run view model commands, with failures passed to the view model's error handler.
 */
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using System;
using System.Text;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules.Transactions;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Localization;
using BelteZo.Droid.Helpers;
using Android.App;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Core.Dashboard;
using static Android.Views.ViewTreeObserver;

namespace BelteZo.Droid.Core.Transactions
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class TransactionsActivity : ActivityBase<TransactionsViewModel>, IOnScrollChangedListener
    {
		#region Fields

		/// <summary>
		/// Created lazily in SetTransactionsData and attached to the recycler view only once;
		/// Cleanup drops it.
		/// </summary>
		private TransactionsAdapter _transactionsAdapter;

        #region Controls

		private TextView _currentBalanceTextView;
        private TextView _currentBalanceValueTextView;
        private TextView _statementsTextView;
		private TextView _payslipsTextView;
		private ImageView _payslipsImageView;
		private AppCompatImageView _statementsImageView;
		private NestedRecyclerView _transactionsRecyclerView;

		private LinearLayout _statementsContainer;
		private LinearLayout _payslipsContainer;

		private ElriFen _transactionsProgressBar;
		/// <summary>
		/// Item decoration added once to the list; the null check in SetupTransactionsRecyclerView
		/// keeps a second copy from being added.
		/// </summary>
		private MainMenuBottomOffsetDecorator _scrollDecorator;

		#endregion

		#endregion

		#region ActivityBase overrides

		protected override int LayoutId => Resource.Layout.activity_transactions;
		protected override int StatusBarColorResourceId => Resource.Color.lightest_gray;
        protected override string MainMenuItem => "/home";

        protected override void FindControls()
		{
			base.FindControls();

			_currentBalanceTextView = FindViewById<TextView>(Resource.Id.transactions_current_balance_label);
			_currentBalanceValueTextView = FindViewById<TextView>(Resource.Id.transactions_current_balance_value);
			_statementsTextView = FindViewById<TextView>(Resource.Id.transactions_statements_label);
			_transactionsRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.transactions_recycler_view);

			_statementsImageView = FindViewById<AppCompatImageView>(Resource.Id.transactions_statements_images);

			_statementsContainer = FindViewById<LinearLayout>(Resource.Id.transactions_statements_container);

			_transactionsProgressBar = FindViewById<ElriFen>(Resource.Id.transactions_progress);

			_payslipsContainer = FindViewById<LinearLayout>(Resource.Id.transactions_payslips_container);
			_payslipsTextView = FindViewById<TextView>(Resource.Id.transactions_payslips_label);
			_payslipsImageView = FindViewById<ImageView>(Resource.Id.transactions_payslips_images);

    }

        protected override void SetupControls()
        {
            base.SetupControls();

            SetText(_currentBalanceTextView, LocalizationHelpers.GetString("CurrentBalance"));
            SetText(_statementsTextView, LocalizationHelpers.GetString("Statements"));
			SetText(_payslipsTextView, LocalizationHelpers.GetString("HR_Payslips"));


			SetupTransactionsRecyclerView();

            _statementsImageView?.SetImageDrawable(GetDrawable(Resource.Drawable.statements_icon));
            _payslipsImageView?.SetImageDrawable(GetDrawable(Resource.Drawable.payslips_icon));

			if (_transactionsProgressBar != null)
			{
				// Hidden at setup; SetIsBusy shows it later from the view model's IsBusy value.
				_transactionsProgressBar.Visibility = ViewStates.Gone;
			}
		}

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            // Each notification refreshes only its own part of the screen: balance, list or
            // progress indicator.
            if (propertyName is nameof(TransactionsViewModel.CardBalance))
			{
				UpdateCurrentBalance();
            } else if(propertyName is nameof(TransactionsViewModel.Transactions)) {
				SetTransactionsData();
            } else if(propertyName is nameof(TransactionsViewModel.IsBusy)) {
				SetIsBusy();
            }
        }

        /// <summary>
        /// Pushes the current list and busy state. The balance is not part of this and changes only
        /// through a CardBalance notification.
        /// </summary>
        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            SetTransactionsData();
			SetIsBusy();
        }

        protected override void SubscribeToViewModelEvents()
		{
			base.SubscribeToViewModelEvents();
			if (_statementsContainer != null)
			{
				_statementsContainer.Click += StatementsContainerOnClick;
            }

			if (_payslipsContainer != null)
            {
				_payslipsContainer.Click += PayslipsContainerOnClick;
            }

            // Scroll handling is attached here alongside the click handlers and removed in
            // UnsubscribeFromViewEvents using the same API-level check, so the matching mechanism
            // is detached.
            if (_transactionsRecyclerView != null)
			{
				// ScrollChange on a view is used only from API 23; older devices get scroll
				// callbacks through the view tree observer with this activity as listener.
				if(Helpers.SdkVersionHelpers.RunningAboveApi23())
				{
					_transactionsRecyclerView.ScrollChange += TransactionsRecyclerViewOnScrollChange;
				} else
				{
                    _transactionsRecyclerView.ViewTreeObserver.AddOnScrollChangedListener(this);
                }
			}
		}

		protected override void UnsubscribeFromViewEvents()
		{
			base.UnsubscribeFromViewEvents();
			if (_statementsContainer != null)
			{
				_statementsContainer.Click -= StatementsContainerOnClick;
			}

			if(_payslipsContainer != null) {
				_payslipsContainer.Click -= PayslipsContainerOnClick;
			}

            if (_transactionsRecyclerView != null)
            {
                if (Helpers.SdkVersionHelpers.RunningAboveApi23())
                {
                    _transactionsRecyclerView.ScrollChange -= TransactionsRecyclerViewOnScrollChange;
                }
                else
                {
                    _transactionsRecyclerView.ViewTreeObserver.RemoveOnScrollChangedListener(this);
                }
            }
        }

		protected override void Cleanup()
		{
			_currentBalanceTextView = null;
			_currentBalanceValueTextView = null;
			_statementsTextView = null;
			_transactionsRecyclerView =  null;
			_statementsImageView = null;
			_transactionsAdapter = null;
            _payslipsContainer = null;
            _payslipsTextView = null;
			 _payslipsImageView = null;

            base.Cleanup();
		}

		#endregion

		#region Event handlers

		private void TransactionsRecyclerViewOnScrollChange(object sender, View.ScrollChangeEventArgs e)
		{
			OnScrollChanged();
		}

		private void StatementsContainerOnClick(object sender, EventArgs e)
		{
			// Starts the statements command without awaiting it; a failure is handed to the view
			// model's ErrorHandler instead of escaping the click handler.
			ViewModel?.StatementsAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
		}

        private void PayslipsContainerOnClick(object sender, EventArgs e)
        {
            ViewModel?.PayslipsAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        #endregion

        #region Private helpers

        /// <summary>
        /// Skips views the layout did not provide.
        /// </summary>
        private void SetText(TextView textView, string text)
		{
			if (textView is null)
			{
				return;
			}

			textView.SetText(text);
		}

		private void SetupTransactionsRecyclerView()
		{
			if(_transactionsRecyclerView != null)
			{
				// A LinearLayoutManager built from a context lays items out vertically.
				var layoutManager = new LinearLayoutManager(this);
				_transactionsRecyclerView.SetLayoutManager(layoutManager);

				if(_scrollDecorator == null)
				{
					_scrollDecorator = new MainMenuBottomOffsetDecorator(this);
                    _transactionsRecyclerView.AddItemDecoration(_scrollDecorator);
                }
			}
		}

		private void SetTransactionsData()
		{
            if (_transactionsRecyclerView == null)
            {
                return;
            }

            if(_transactionsAdapter == null)
			{
				_transactionsAdapter = new TransactionsAdapter(this);
				_transactionsRecyclerView.SetAdapter(_transactionsAdapter);
			}

            // Sends the current list on every call, so each Transactions change rebinds the whole
            // adapter.
            _transactionsAdapter.SetData(ViewModel?.Transactions);
        }

		private void SetIsBusy()
		{
			// A missing view model counts as not busy.
			_transactionsProgressBar?.Show(ViewModel?.IsBusy ?? false);
		}

		#endregion

		private void UpdateCurrentBalance()
		{
			// Both conditions must hold. The card status is compared with "Active" through
			// EqualsCI, and the subscription flag must be true. The == true comparisons turn any
			// null along the chain into false. Example: an active card that is not subscribed to
			// balance enquiry hides both balance views.
			bool showBalance = ViewModel?.CardBalance?.CardStatus?.EqualsCI("Active") == true &&
							   ViewModel?.CardBalance?.IsSubscribedToBalanceEnquiry == true;

			UIHelpers.SetVisible(_currentBalanceTextView, showBalance, false);
			UIHelpers.SetVisible(_currentBalanceValueTextView, showBalance, false);

			if(showBalance)
			{
				decimal balance = ViewModel.CardBalance.BalanceAmount;
				// Formats the balance with 2 decimal places and the "AED" currency code before
				// writing it as formatted text.
				var balanceTxt = CardBalanceHelpers.GetFormattedDashboardCardBalance(this, balance, 2, "AED");

				UIHelpers.SetTextFormatted(_currentBalanceValueTextView, balanceTxt);
			}
		}

		#region IOnScrollChangedListener

		/// <summary>
		/// Shared by both scroll paths. CanScrollVertically(1) is false once the list is at its
		/// bottom. A load is only requested when at least 10 transactions are present, so a list of
		/// 8 at the bottom does nothing, while one of 10 runs LoadMoreAsyncCommand without awaiting
		/// it, with errors going to ErrorHandler.
		/// </summary>
		public void OnScrollChanged()
		{
			if(_transactionsRecyclerView == null)
			{
				return;
			}

			if (!_transactionsRecyclerView.CanScrollVertically(1))
			{
				if(ViewModel?.Transactions?.Count >= 10)
				{
                    ViewModel?.LoadMoreAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
				}
			}
		}

        #endregion
    }
}
