/*
 * Drives a dashboard card where the user enters an amount to send or to receive, picks bank
 * transfer or cash pickup, and changes the destination country, with the exchange rate and all
 * state held in MoneyTransferCardViewModel. FindControls stores the views in fields, and
 * SetupControls must run after it because it sets TextSize on several of them without null checks.
 * View-model property changes are routed to the Update methods, which redraw the flag, currency,
 * tabs, rate, layout constraints and cash-pickup text. Typing in one amount field recomputes the
 * other from FxRate. Only the focused field keeps a TextChanged handler, and every handler
 * detaches itself while rewriting text so that its own writes do not retrigger it.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Fragment.App;
using Java.Lang;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Droid.Core.Dashboard
{
	public class MoneyTransferRatesCardFragment : FragmentBase<MoneyTransferCardViewModel>
	{
		private ButtonWithSpinner _sendButton;
		
		private TextView _bankTransferTab;
		private TextView _cashPickupTab;
		
		/// <summary>
		/// Tab colours and fonts are resolved once in SetupControls, and SetTabSelected reuses them
		/// so that each redraw of the tabs avoids another resource lookup.
		/// </summary>
		private Color _selectedTabTextColor;
		private Typeface _selectedTabTypeface;
		
		private Color _unselectedTabTextColor;
		private Typeface _unselectedTabTypeface;
		
		private AppCompatImageView _firstTransferFreeImageView;
		
		private TextView _rateValueTextView;
		private EditTextEx _sendAmountEditText;
		private EditTextEx _receiveAmountEditText;
		private LinearLayout _changeCountryLinearLayout;
		private AppCompatImageView _countryFlagImageView;
		private TextView _currencyTextView;
		private ElriFen _rateProgressBar;
		private TextView _cashPickupInstructionsTextView;
		private LinearLayout _tabLayout;
		private TextView _errorTextView;
		private ConstraintLayout _rootLayout;

		private TextView _sendTitleTextView;
		private TextView _receiveTitleTextView;
		private TextView _rateTitleTextView;
		private TextView _etaTitleTextView;
		private TextView _etaTextView;
		private TextView _sendCurrencyTextView;

		/// <summary>
		/// Caches the marginlarge dimension in pixels. It is filled lazily on the first
		/// UpdateConstraints call and reused after that.
		/// </summary>
		private int? _marginLarge;
		
		protected override int LayoutId => Resource.Layout.fragment_moneytransfer_rates_card;
		
		public MoneyTransferRatesCardFragment() {}
		
		/// <summary>
		/// Whatever the request or result code, the view model is told that a modal screen
		/// returned. Its task is not awaited.
		/// </summary>
		public override void OnActivityResult(int requestCode, int resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);
			
			ViewModel?.OnModalResultAsync();
		}

		/// <summary>
		/// Drops the references to the tab and send-button views before the base cleanup runs. The
		/// other view fields keep their values.
		/// </summary>
		public override void Cleanup()
		{
			_bankTransferTab = null;
			_cashPickupTab = null;

			_sendButton = null;

			base.Cleanup();
		}

		/// <summary>
		/// Brings every part of the card in line with the current view model at once. The
		/// property-change handler below redraws the same parts one by one.
		/// </summary>
		protected override void UpdateBindings()
		{
			base.UpdateBindings();
			
			UpdateCountry();
			UpdateFxRate();
			UpdateConstraints();
			UpdateCashPickupInstructions();
		}

		/// <summary>
		/// Each watched property redraws only the part of the card that depends on it. A change of
		/// IsSendingMoney reapplies the busy state from ViewModel.IsBusy, so the send button can
		/// show its spinner while the rate is not loading.
		/// </summary>
		protected override void OnViewModelPropertyChanged(string propertyName)
		{
			base.OnViewModelPropertyChanged(propertyName);

			switch (propertyName)
			{
				case nameof(ViewModel.IsFirstTransfer):
				{
					UpdateConstraints();
					break;
				}
				case nameof(ViewModel.FxRate):
				{
					UpdateFxRate();
					break;
				}
				case nameof(ViewModel.Country):
				{
					UpdateCountry();
					break;
				}
				case nameof(ViewModel.TransferType):
				{
					UpdateCashPickupInstructions();
					break;
				}
				case nameof(ViewModel.IsSendingMoney):
				{
					SetIsBusyViewState(ViewModel?.IsBusy);

					break;	
				}
			}
		}

		/// <summary>
		/// A null isBusy counts as not busy for the send button but not for the other views,
		/// because "is false" and "== false" are both false for null. So null hides the rate,
		/// disables both amount fields and shows the progress indicator. The send button spins if
		/// either the rate is loading or a send is in progress.
		/// </summary>
		protected override void SetIsBusyViewState(bool? isBusy)
		{
			base.SetIsBusyViewState(isBusy);

			var busy = isBusy ?? false;
			var busyGlobal = ViewModel?.IsSendingMoney ?? false;

			UIHelpers.SetVisible(_rateValueTextView, isBusy is false);
			UIHelpers.SetEnabled(_sendAmountEditText, isBusy == false);
			UIHelpers.SetEnabled(_receiveAmountEditText, isBusy == false);
			_rateProgressBar?.Show(isBusy);

			_sendButton?.SetIsBusy(busy || busyGlobal);
		}

		protected override void FindControls(View view)
		{
			base.FindControls(view);
			
			_bankTransferTab = view.FindViewById<TextView>(Resource.Id.moneytransfer_rates_banktransfer_textview);
			_cashPickupTab = view.FindViewById<TextView>(Resource.Id.moneytransfer_rates_cashpickup_textview);
			
			_sendButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.sendnow_button);
			_firstTransferFreeImageView = view.FindViewById<AppCompatImageView>(Resource.Id.moneytransfer_rates_firstransferfree_imageview);
			
			_sendAmountEditText = view.FindViewById<EditTextEx>(Resource.Id.sendamount_edittext);
			_receiveAmountEditText = view.FindViewById<EditTextEx>(Resource.Id.receiveamount_edittext);
			_rateValueTextView = view.FindViewById<TextView>(Resource.Id.moneytransfer_rates_rate_textview);
			_changeCountryLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.moneytransfer_rates_changecountry_linearlayout);
			_countryFlagImageView = view.FindViewById<AppCompatImageView>(Resource.Id.moneytransfer_rates_countryflag_imageview);
			_currencyTextView = view.FindViewById<TextView>(Resource.Id.moneytransfer_rates_currency_textview);
			_rateProgressBar = view.FindViewById<ElriFen>(Resource.Id.moneytransfer_rates_progressbar);
			_cashPickupInstructionsTextView = view.FindViewById<TextView>(Resource.Id.moneytransfer_rates_cashpickup_instructions_textview);
			_tabLayout = view.FindViewById<LinearLayout>(Resource.Id.moneytransfer_rates_tab_layout);
			_errorTextView = view.FindViewById<TextView>(Resource.Id.moneytransfer_rates_error_textview);
			_rootLayout = view.FindViewById<ConstraintLayout>(Resource.Id.root);

			_sendTitleTextView = view.FindViewById<TextView>(Resource.Id.sendamount_textview);
			_receiveTitleTextView = view.FindViewById<TextView>(Resource.Id.receiveamount_textview);
			_rateTitleTextView = view.FindViewById<TextView>(Resource.Id.moneytransfer_rates_rate_title_textview);
			_etaTitleTextView = view.FindViewById<TextView>(Resource.Id.moneytransfer_rates_eta_title_textview);
			_etaTextView = view.FindViewById<TextView>(Resource.Id.moneytransfer_rates_eta_textview);
			_sendCurrencyTextView = view.FindViewById<TextView>(Resource.Id.sendamount_currency_textview);
		}

		protected override void SetupControls(View view)
		{
			base.SetupControls(view);
			
			// The selected tab gets the regular weight in white and an unselected tab gets the
			// light weight in the secondary text colour.
			_selectedTabTypeface = FontHelpers.GetFont(Activity, Resource.Font.profonoregular);
			_unselectedTabTypeface = FontHelpers.GetFont(Activity, Resource.Font.profonolight);
			
			_selectedTabTextColor = ResourceHelpers.GetColor(Activity, Resource.Color.white);
			_unselectedTabTextColor = ResourceHelpers.GetColor(Activity, Resource.Color.secondarytext);
			
			UIHelpers.SetText(_bankTransferTab, LocalizationHelpers.GetString("BankTransfer"));
			UIHelpers.SetText(_cashPickupTab, LocalizationHelpers.GetString("CashPickup"));
			UIHelpers.SetText(_rateValueTextView, null);
			
			UIHelpers.SetText(_errorTextView, LocalizationHelpers.GetError("MinimumAmount", true));

			UIHelpers.SetText(_sendTitleTextView, $"{LocalizationHelpers.GetString("Send")}:");
			UIHelpers.SetText(_receiveTitleTextView, $"{LocalizationHelpers.GetString("Receive")}:");
			UIHelpers.SetText(_rateTitleTextView, $"{LocalizationHelpers.GetString("Rate")}: ");
			UIHelpers.SetText(_etaTitleTextView, $"{LocalizationHelpers.GetString("ReceiveIn")}: ");
			UIHelpers.SetText(_etaTextView, LocalizationHelpers.GetString("OneMin"));
			UIHelpers.SetText(_sendButton, LocalizationHelpers.GetString("CTA_SendNow"));
			UIHelpers.SetText(_sendCurrencyTextView, "AED");

			// The "ml" culture gets 9 instead of 12 for the rate and ETA texts. UpdateFxRate
			// applies the same rule to the formatted rate spans.
			var textSize = string.Equals(LocalizationHelpers.CurrentCulture, "ml", StringComparison.OrdinalIgnoreCase) ? 9 : 12;

			_etaTextView.TextSize = textSize;
			_etaTitleTextView.TextSize = textSize;
			_rateValueTextView.TextSize = textSize;
			_rateTitleTextView.TextSize = textSize;

			// The minimum-amount error starts hidden. The text-changed handlers show it when an
			// amount drops below 25.
			_errorTextView.SetVisible(false, false);

			SetupSendAmountEditText();
			SetupReceiveAmountEditText();
		}

		/// <summary>
		/// TextChanged handlers are not attached here. The focus-change handlers attach them, so an
		/// amount field reacts to typing only once it has gained focus.
		/// </summary>
		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();

			_sendButton.BindClick(SendNowClick);
			_bankTransferTab.BindClick(BankTransferTabTextViewClick);
			_cashPickupTab.BindClick(CashPickupTabTextViewClick);

			_changeCountryLinearLayout.BindClick(ChangeCountryLinearLayoutClick);

			if (_sendAmountEditText is not null)
			{
				// Caps input at 15 characters. UnsubscribeFromViewEvents removes the filters again
				// so they do not pile up over repeated subscribe cycles.
				_sendAmountEditText.AddFilters(new InputFilterLengthFilter(15));
				_sendAmountEditText.FocusChange += OnSendAmountEditTextFocusChange;
			}

			if (_receiveAmountEditText is not null)
			{
				_receiveAmountEditText.AddFilters(new InputFilterLengthFilter(15));
				_receiveAmountEditText.FocusChange += OnReceiveAmountEditTextFocusChange;
			}
		}

		protected override void UnsubscribeFromViewEvents()
		{
			_sendButton.UnbindClick(SendNowClick);
			_bankTransferTab.UnbindClick(BankTransferTabTextViewClick);
			_cashPickupTab.UnbindClick(CashPickupTabTextViewClick);
			
			_changeCountryLinearLayout.UnbindClick(ChangeCountryLinearLayoutClick);

			if (_sendAmountEditText is not null)
			{
				_sendAmountEditText.RemoveInputFilters();
				_sendAmountEditText.TextChanged -= OnSendAmountTextChanged;
				_sendAmountEditText.FocusChange -= OnSendAmountEditTextFocusChange;
			}

			if (_receiveAmountEditText is not null)
			{
				_receiveAmountEditText.RemoveInputFilters();
				_receiveAmountEditText.TextChanged -= OnReceiveAmountTextChanged;
				_receiveAmountEditText.FocusChange -= OnReceiveAmountEditTextFocusChange;
			}

			base.UnsubscribeFromViewEvents();
		}
		
		/// <summary>
		/// The send command runs fire-and-forget, and any failure goes to the view model's
		/// ErrorHandler.
		/// </summary>
		private void SendNowClick(object sender, EventArgs e)
		{
			ViewModel?.SendMoneyAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
		}

		/// <summary>
		/// The receive amount is recomputed from the new rate before any of the early returns, so
		/// it updates even when the rate label is missing. With a send amount of 100 and a rate of
		/// 3.5, the receive field shows 350.
		/// </summary>
		private void UpdateFxRate()
		{
			var rate = ViewModel?.FxRate ?? Decimal.Zero;
			UpdateReceiveAmountFromRate(rate);
			
			if (_rateValueTextView is null)
			{
				return;
			}
			
			if (ViewModel is null)
			{
				UIHelpers.SetText(_rateValueTextView, string.Empty);
				return;
			}

			if (_rateValueTextView is null)
			{
				return;
			}

			// The rate is split into integer and decimal parts. Each part is styled separately in
			// orange with the regular font, and the two are joined back into one label.
			var intAndDecimals = CurrencyHelpers.GetIntAndDecimals(rate);
			
			var textSize = string.Equals(LocalizationHelpers.CurrentCulture, "ml", StringComparison.OrdinalIgnoreCase) ? 9 : 12;

			var intFormatted = SpannableHelpers.GetFormattedText(Activity, Resource.Font.profonoregular, intAndDecimals.IntValue, Resource.Color.orange, textSize, false);
			var decimalsFormatted = SpannableHelpers.GetFormattedText(Activity, Resource.Font.profonoregular, intAndDecimals.DecimalsValue, Resource.Color.orange, textSize, false);
			
			_rateValueTextView.SetTextFormatted(SpannableHelpers.Concat(intFormatted, decimalsFormatted));
		}

		/// <summary>
		/// Refreshes the currency label, the tabs available for the country, the flag and the
		/// cash-pickup text. With a null country, the flag lookup receives a null code.
		/// </summary>
		private void UpdateCountry()
		{
			UIHelpers.SetText(_currencyTextView, ViewModel?.Country?.Currency);
			
			UpdateFakeTabLayout();
			
			if (_countryFlagImageView is not null)
			{
				var code = ViewModel?.Country?.Code2;

				var resourceId = ResourceHelpers.GetCountryFlagResourceId(Activity, code);
				
				_countryFlagImageView?.SetImageResourceEx(Activity, resourceId, 0, 0);
			}
			
			UpdateCashPickupInstructions();
			
			UIHelpers.SetText(_currencyTextView, ViewModel?.Country?.Currency);
		}

		/// <summary>
		/// When not selected, the background is set by casting Color.Transparent to a resource id.
		/// </summary>
		private void SetTabSelected(TextView tab, bool selected)
		{
			if (tab is null)
			{
				return;
			}

			tab.SetTextColor(selected ? _selectedTabTextColor : _unselectedTabTextColor);
			tab.Typeface = selected ? _selectedTabTypeface : _unselectedTabTypeface;
			
			tab.SetBackgroundResource(selected ? Resource.Drawable.rounded_card_light_d002 : (int)Color.Transparent);
		}

		/// <summary>
		/// Taps are ignored unless the country supports cash pickup. The tab highlight switches at
		/// once, before the rate command for that transfer type finishes.
		/// </summary>
		private void CashPickupTabTextViewClick(object sender, EventArgs e)
		{
			if (ViewModel?.IsCashPickupCountry == true)
			{
				SetTabSelected(_cashPickupTab, true);
				SetTabSelected(_bankTransferTab, false);
				
				ViewModel?.UpdateRateAsyncCommand?.ExecuteAsync("CASHPICKUP").FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
			}
		}

		/// <summary>
		/// Taps are ignored unless the country supports bank transfer, and the bank tab is
		/// highlighted before the rate is requested.
		/// </summary>
		private void BankTransferTabTextViewClick(object sender, EventArgs e)
		{
			if (ViewModel?.IsBankTransferCountry == true)
			{
				SetTabSelected(_bankTransferTab, true);
				SetTabSelected(_cashPickupTab, false);
				
				ViewModel?.UpdateRateAsyncCommand?.ExecuteAsync("BANKTRANSFER").FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
			}
		}

		private void ChangeCountryLinearLayoutClick(object sender, EventArgs e)
		{
			ViewModel?.ChangeCountryAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
		}
		
		#region SEND AMOUNT
		/// <summary>
		/// The handler detaches itself while it reformats the text and moves the cursor to the end,
		/// so its own SetText does not trigger it again. It reattaches on exit.
		/// </summary>
		private void OnSendAmountTextChanged(object sender, TextChangedEventArgs e)
		{
			if (_sendAmountEditText is null)
			{
				return;
			}
			
			_sendAmountEditText.TextChanged -= OnSendAmountTextChanged;
			
			UIHelpers.SetText(_sendAmountEditText, CurrencyHelpers.GetFormattedAmountWithDecimals(_sendAmountEditText.Text));
			_sendAmountEditText.SetSelection(_sendAmountEditText.Text.Length);

			var amount = _sendAmountEditText.GetAmount();
			
			// 25 is the minimum send amount. Any value below it, including 0, shows the error, but
			// the amount is still sent to the view model.
			_errorTextView.SetVisible(amount < 25m, false);

			ViewModel?.UpdateSendAmountAsyncCommand?.ExecuteAsync(amount).FireAndForgetSafeAsync(null);
			
			// The receive field is rewritten only while the send field has focus. Its handler is
			// detached around the write, so 100 at a rate of 3.5 writes 350 without converting
			// back.
			if (_sendAmountEditText.HasFocus && _receiveAmountEditText is not null)
			{
				var amountReceive = amount * (ViewModel?.FxRate ?? Decimal.Zero);
				
				_receiveAmountEditText.TextChanged -= OnReceiveAmountTextChanged;
				UIHelpers.SetText(_receiveAmountEditText, CurrencyHelpers.GetFormattedAmountWithDecimals(amountReceive));
				_receiveAmountEditText.TextChanged += OnReceiveAmountTextChanged;
			}
			
			_sendAmountEditText.TextChanged += OnSendAmountTextChanged;
		}
		
		#endregion

		/// <summary>
		/// Shows one tab per transfer type the country supports. The weight sum is 100 when both
		/// tabs are visible and 50 when only one is. Both visible tabs are first reset to
		/// unselected.
		/// </summary>
		private void UpdateFakeTabLayout()
		{
			if (_tabLayout is null)
			{
				return;
			}
			
			var country = ViewModel?.Country;
			var cashPickup = ViewModel?.IsCashPickupCountry == true;
			var bankTransfer = ViewModel?.IsBankTransferCountry == true;

			_bankTransferTab.SetVisible(bankTransfer);
			_cashPickupTab.SetVisible(cashPickup);
			
			_tabLayout.WeightSum = (bankTransfer && cashPickup) ? 100 : 50;

			if (bankTransfer)
			{
				SetTabSelected(_bankTransferTab, false);
			}

			if (cashPickup)
			{
				SetTabSelected(_cashPickupTab, false);
			}

			
			// Selection order: first the stored TransferType, if its tab is available, then bank
			// transfer, then cash pickup. With neither available, the bank tab is still marked
			// selected while hidden.
			var transferType = ViewModel?.TransferType;

			if (string.Equals(transferType, "BANKTRANSFER", StringComparison.OrdinalIgnoreCase) && bankTransfer)
			{
				SetTabSelected(_bankTransferTab, true);
			} else if (string.Equals(transferType, "CASHPICKUP", StringComparison.OrdinalIgnoreCase) && cashPickup)
			{
				SetTabSelected(_cashPickupTab, true);
			}
			else if (bankTransfer)
			{
				SetTabSelected(_bankTransferTab, true);
			} else if (cashPickup)
			{
				SetTabSelected(_cashPickupTab, true);
			}
			else
			{
				SetTabSelected(_bankTransferTab, true);
			}
		}
		
		/// <summary>
		/// Reflows the card around the first-transfer-free badge. The badge is shown or hidden,
		/// then the current constraints are cloned so only the two links below change.
		/// </summary>
		private void UpdateConstraints()
		{
			var isFirstTransfer = ViewModel?.IsFirstTransfer ?? false;
			
			_firstTransferFreeImageView.SetVisible(isFirstTransfer);
			
			if (_rootLayout is null)
			{
				return;
			}
			
			var constraintSet = new ConstraintSet();
			constraintSet.Clone(_rootLayout);

			_marginLarge ??= Resources.GetDimensionPixelSize(Resource.Dimension.marginlarge);
			
			// The rate title sits marginlarge below the top of the root for a first transfer, and
			// flush with the top otherwise.
			constraintSet.Connect(Resource.Id.moneytransfer_rates_rate_title_linearlayout, ConstraintSet.Top, Resource.Id.root, ConstraintSet.Top, (isFirstTransfer ? _marginLarge.Value : 0));

			// For a first transfer the tab row is placed below the badge. Otherwise it is tied to
			// the rate title's top, both with marginlarge.
			if (isFirstTransfer)
			{
				constraintSet.Connect(Resource.Id.moneytransfer_rates_tab_layout, ConstraintSet.Top, Resource.Id.moneytransfer_rates_firstransferfree_imageview, ConstraintSet.Bottom, _marginLarge.Value);
			}
			else
			{
				constraintSet.Connect(Resource.Id.moneytransfer_rates_tab_layout, ConstraintSet.Top, Resource.Id.moneytransfer_rates_rate_title_linearlayout, ConstraintSet.Top, _marginLarge.Value);
			}
			
			constraintSet.ApplyTo(_rootLayout);
		}
		
		/// <summary>
		/// Asks the view model to reload the rate for the transfer type currently stored.
		/// </summary>
		private void OnTryAgainClick(object sender, EventArgs e)
		{
			// Update the fx rate
			ViewModel?.UpdateRateAsyncCommand?.ExecuteAsync(ViewModel?.TransferType).FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
		}
		
		/// <summary>
		/// When TransferType is blank, the instructions keep their current visibility and text.
		/// Otherwise they show only for a cash-pickup transfer in a country that supports it.
		/// </summary>
		private void UpdateCashPickupInstructions()
		{
			var transferType = ViewModel?.TransferType;
			var cashPickup = ViewModel?.IsCashPickupCountry == true;
			
			if (string.IsNullOrWhiteSpace(transferType) == false)
			{
				var visible = string.Equals(transferType, "CASHPICKUP", StringComparison.OrdinalIgnoreCase) && cashPickup;

				if (visible)
				{
					_cashPickupInstructionsTextView.ClearText();
					
					var providerName = string.Empty;

					// The provider name comes from the first non-null CASHPICKUP method. If none
					// has a name, the view is still made visible but keeps the empty text set by
					// ClearText.
					if (ViewModel.Country.MoneyTransferMethods?.Any() == true)
					{
						foreach (var method in ViewModel?.Country?.MoneyTransferMethods)
						{
							if (method is not null && string.Equals(method.MoneyTransferMethodType, "CASHPICKUP", StringComparison.OrdinalIgnoreCase))
							{
								providerName = method.ProviderDetails?.ProviderName;
								break;
							}
						}
					}
					
					if (string.IsNullOrWhiteSpace(providerName) == false)
					{
						UIHelpers.SetText(_cashPickupInstructionsTextView, string.Format(LocalizationHelpers.GetString("CashPickUpDetails"), providerName));
					}
				}
				
				_cashPickupInstructionsTextView.SetVisible(visible);
				
			}
		}

		/// <summary>
		/// The send field starts at 25, exactly the minimum, so the error begins hidden.
		/// </summary>
		private void SetupSendAmountEditText()
		{
			if (_sendAmountEditText is null)
			{
				return;
			}
			
			UIHelpers.SetText(_sendAmountEditText, CurrencyHelpers.GetFormattedAmountWithDecimals(25m));
			
			_sendAmountEditText.SetBackgroundResource(Resource.Drawable.bordered_sendamount_edittext);

			_sendAmountEditText.SetEnabled(true);
		}

		/// <summary>
		/// The receive field starts at 0 until UpdateFxRate recomputes it from the send amount.
		/// </summary>
		private void SetupReceiveAmountEditText()
		{
			if (_receiveAmountEditText is null)
			{
				return;
			}

			UIHelpers.SetText(_receiveAmountEditText, CurrencyHelpers.GetFormattedAmountWithDecimals(Decimal.Zero));
			
			_receiveAmountEditText?.SetBackgroundResource(Resource.Drawable.bordered_sendamount_edittext);

			_receiveAmountEditText.SetEnabled(true);
		}

		/// <summary>
		/// Gaining focus swaps the borders and makes the send field the only one listening for text
		/// changes. Losing focus detaches its handler, so later programmatic writes to it stay
		/// silent.
		/// </summary>
		private void OnSendAmountEditTextFocusChange(object sender, View.FocusChangeEventArgs e)
		{
			_sendAmountEditText?.SetBackgroundResource(e.HasFocus ? Resource.Drawable.bordered_sendamount_edittext_focused : Resource.Drawable.bordered_sendamount_edittext);
			_sendAmountEditText.TextChanged -= OnSendAmountTextChanged;

			if (e.HasFocus)
			{
				_receiveAmountEditText.TextChanged -= OnReceiveAmountTextChanged;
					
				_sendAmountEditText.TextChanged += OnSendAmountTextChanged;
			}
		}

		/// <summary>
		/// This mirrors the send-field focus handler: once focused, only the receive field reacts
		/// to typing.
		/// </summary>
		private void OnReceiveAmountEditTextFocusChange(object sender, View.FocusChangeEventArgs e)
		{
			_receiveAmountEditText?.SetBackgroundResource(e.HasFocus ? Resource.Drawable.bordered_sendamount_edittext_focused : Resource.Drawable.bordered_sendamount_edittext);
			_receiveAmountEditText.TextChanged -= OnReceiveAmountTextChanged;
			
			if (e.HasFocus)
			{
				_sendAmountEditText.TextChanged -= OnSendAmountTextChanged;
					
				_receiveAmountEditText.TextChanged += OnReceiveAmountTextChanged;
			}
		}

		#region Reviese Amount
		/// <summary>
		/// Converts a typed receive amount back to a send amount by dividing by the rate. A receive
		/// amount of 350 at a rate of 3.5 gives 100. A zero rate yields 0, which avoids dividing by
		/// zero and shows the minimum-amount error.
		/// </summary>
		private void OnReceiveAmountTextChanged(object sender, TextChangedEventArgs e)
		{
			if (_receiveAmountEditText is null)
			{
				return;
			}
			
			_receiveAmountEditText.TextChanged -= OnReceiveAmountTextChanged;
			
			UIHelpers.SetText(_receiveAmountEditText, CurrencyHelpers.GetFormattedAmountWithDecimals(_receiveAmountEditText.Text));
			_receiveAmountEditText.SetSelection(_receiveAmountEditText.Text.Length);

			var amountReceive = _receiveAmountEditText.GetAmount();
			
			var fxRate = ViewModel?.FxRate ?? Decimal.Zero;
			var amountSend = fxRate == decimal.Zero ? decimal.Zero : amountReceive / fxRate;
			
			_errorTextView.SetVisible(amountSend < 25m, false);
			
			// While the receive field is focused, the computed send amount fills the send field
			// with its handler detached and is pushed to the view model. The error is judged on
			// that derived amount.
			if (_receiveAmountEditText.HasFocus && _sendAmountEditText is not null)
			{
				_sendAmountEditText.TextChanged -= OnSendAmountTextChanged;
				UIHelpers.SetText(_sendAmountEditText, CurrencyHelpers.GetFormattedAmountWithDecimals(amountSend));
				
				ViewModel?.UpdateSendAmountAsyncCommand?.ExecuteAsync(amountSend).FireAndForgetSafeAsync(null);
				
				_sendAmountEditText.TextChanged += OnSendAmountTextChanged;
			}
			
			_receiveAmountEditText.TextChanged += OnReceiveAmountTextChanged;
		}
		
		/// <summary>
		/// Recomputes the receive amount from the current send amount and the given rate. Its own
		/// handler is detached around the write so the write does not convert back into the send
		/// field.
		/// </summary>
		private void UpdateReceiveAmountFromRate(Decimal fxRate)
		{
			if (_receiveAmountEditText is null || _sendAmountEditText is null)
			{
				return;
			}
			
			_receiveAmountEditText.TextChanged -= OnReceiveAmountTextChanged;
			
			var amountSend = _sendAmountEditText.GetAmount();

			var amountReceive = amountSend * fxRate;
			
			UIHelpers.SetText(_receiveAmountEditText, CurrencyHelpers.GetFormattedAmountWithDecimals(amountReceive));
			
			// The cursor is moved to the end only while the field has focus.
			if (_receiveAmountEditText.HasFocus)
			{
				_receiveAmountEditText.SetSelection(_receiveAmountEditText.Text.Length);
			}
			
			_receiveAmountEditText.TextChanged += OnReceiveAmountTextChanged;
		}
		#endregion
	}
}
