/*
 * Shows a screen that collects a start date, an end date and an email address, with a fee read
 * from NavigationServiceParameters.SoftCopyStatementFee. Controls are looked up in FindControls
 * and filled in SetupControls, then kept in step with SoftCopyViewModel. StartDate, EndDate and
 * Email change notifications redraw the matching labels or field, and taps on the date containers
 * run the view model's date-selection commands. Typed email text is written back to
 * ViewModel.Email. Handlers are attached in SubscribeToViewEvents and detached in reverse order in
 * UnsubscribeFromViewEvents, and Cleanup drops every control reference before the base cleanup.
 */
using System;
using Android.Content.PM;
using Android.Text;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules.Transactions;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using App = Android.App;
using BelteZo.Base.Utilities;
using BelteZo.Models.Api;

namespace BelteZo.Droid.Core.Transactions
{
    [App.Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SoftCopyActivity : ActivityBase<SoftCopyViewModel>
    {
		#region Controls

		private TextView _softCopyDetailsTextView;
        private TextView _priceTextView;
        private TextView _fromTextView;
		private TextView _startDayTextView;
		private TextView _startMonthTextView;
		private TextView _startYearTextView;
		private TextView _toTextView;
		private TextView _endDayTextView;
		private TextView _endMonthTextView;
		private TextView _endYearTextView;

		private AppCompatImageView _pencilImageView;

		/// <summary>
		/// Email entry field; its own view events are switched on and off together with this
		/// activity's handlers.
		/// </summary>
		private TextInputLayoutEx _emailEditText;

		/// <summary>
		/// Tapping either date container opens the matching date selection through the view model.
		/// </summary>
		private LinearLayout _startDateContainer;
		private LinearLayout _endDateContainer;

		#endregion

		#region ActivityBase overrides

		protected override int LayoutId => Resource.Layout.activity_soft_copy;
        protected override int StatusBarColorResourceId => Resource.Color.lightest_gray;

		protected override void FindControls()
		{
			base.FindControls();

			_softCopyDetailsTextView = FindViewById<TextView>(Resource.Id.soft_copy_info_label);
            _priceTextView = FindViewById<TextView>(Resource.Id.soft_copy_cost_label);
			_fromTextView = FindViewById<TextView>(Resource.Id.soft_copy_from_label);
			_startDayTextView = FindViewById<TextView>(Resource.Id.soft_copy_start_day_label);
			_startMonthTextView = FindViewById<TextView>(Resource.Id.soft_copy_start_month_label);
			_startYearTextView = FindViewById<TextView>(Resource.Id.soft_copy_start_year_label);

			_toTextView = FindViewById<TextView>(Resource.Id.soft_copy_to_label);
			_endDayTextView = FindViewById<TextView>(Resource.Id.soft_copy_end_day_label);
			_endMonthTextView = FindViewById<TextView>(Resource.Id.soft_copy_end_month_label);
			_endYearTextView = FindViewById<TextView>(Resource.Id.soft_copy_end_year_label);

			_pencilImageView = FindViewById<AppCompatImageView>(Resource.Id.soft_copy_date_image);

			_emailEditText = FindViewById<TextInputLayoutEx>(Resource.Id.soft_copy_email_edit_text);

			_startDateContainer = FindViewById<LinearLayout>(Resource.Id.soft_copy_start_date_container);
			_endDateContainer = FindViewById<LinearLayout>(Resource.Id.soft_copy_end_date_container);

		}

		protected override void SetupControls()
		{
			base.SetupControls();

			// Each label is only set when FindControls found it, so a layout without one of these
			// views does not throw here.
			_softCopyDetailsTextView?.SetText(  LocalizationHelpers.GetString("Soft_Copy_Details"));
			 _fromTextView?.SetText(LocalizationHelpers.GetString("From"));
			 _toTextView?.SetText(LocalizationHelpers.GetString("To"));

			if(_priceTextView != null)
			{
				string price = LocalizationHelpers.GetString("Price");
				// Builds the price line from two pieces: the localized title in regular weight and
				// the amount in bold, both dark gray at size 12, joined into one formatted text.
				Java.Lang.ICharSequence priceTitle = SpannableHelpers.GetFormattedText(this, Resource.Integer.WeightRegular, price, Resource.Color.dark_gray, 12);

				StatementFee fee = NavigationServiceParameters.SoftCopyStatementFee;
				// Null parts concatenate as empty strings, so Amount 25 with Currency "EUR" gives
				// "25 EUR", and a missing fee gives a single space rather than an exception.
				string priceWithCurrency = fee?.Fee?.Amount + " " + fee?.Fee?.Currency;
                Java.Lang.ICharSequence priceAmount = SpannableHelpers.GetFormattedText(this, Resource.Integer.WeightBold, priceWithCurrency, Resource.Color.dark_gray, 12);

                _priceTextView.TextFormatted = SpannableHelpers.Concat(priceTitle, priceAmount);
			}

            ContinueButton?.SetText(LocalizationHelpers.GetString("Submit"));

            if (_pencilImageView != null)
            {
                _pencilImageView.Clickable = true;
                _pencilImageView?.SetImageDrawable(GetDrawable(Resource.Drawable.pencil_icon));
			}

			if(_emailEditText != null)
			{
				// Marks the field as mandatory and asks for an email-address keyboard, with a
				// localized placeholder as the hint.
				_emailEditText.SetIsMandatory(true);
				_emailEditText.SetDigitType(InputFieldDigitType.Default);
                _emailEditText.SetInputType(InputTypes.TextVariationEmailAddress);
                _emailEditText.SetHint(LocalizationHelpers.GetString("CreateAccount_Email__Email_PlaceHolder"));
			}

			// Fills the dates and email from the current view model once, because the
			// property-change handler only reacts to later changes.
			UpdateStartDate();
			UpdateEndDate();
			UpdateEmail();
		}

		protected override void OnViewModelPropertyChanged(string propertyName)
		{
			base.OnViewModelPropertyChanged(propertyName);

			// Matches on nameof values, so other view model properties leave these controls
			// untouched.
			if(propertyName is nameof(SoftCopyViewModel.StartDate))
			{
				UpdateStartDate();
			} else if(propertyName is nameof(SoftCopyViewModel.EndDate))
			{
				UpdateEndDate();
			} else if(propertyName is nameof(SoftCopyViewModel.Email))
			{
				UpdateEmail();
			}
		}

		protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();

			if(_startDateContainer != null)
			{
				_startDateContainer.Click += StartDateContainerOnClicked;
			}

			if(_endDateContainer != null)
			{
				_endDateContainer.Click += EndDateContainerOnClicked;
			}

			if(_emailEditText != null)
			{
                // The field subscribes to its own inner events before the text handler is
                // attached; unsubscribing removes the handler first and then the field's events.
                _emailEditText.SubscribeToViewEvents();
                _emailEditText.TextChanged += EmailEditTextOnTextChanged;
			}

			if(_pencilImageView != null)
            {
                _pencilImageView.Click += EditEmailOnClicked;
            }
        }

		protected override void UnsubscribeFromViewEvents()
		{
			if(_startDateContainer != null)
			{
				_startDateContainer.Click -= StartDateContainerOnClicked;
			}

			if(_endDateContainer != null)
			{
				_endDateContainer.Click -= EndDateContainerOnClicked;
			}

			if(_emailEditText != null)
			{
                _emailEditText.TextChanged -= EmailEditTextOnTextChanged;
                _emailEditText.UnsubscribeFromViewEvents();
            }

			if(_pencilImageView != null)
			{
                _pencilImageView.Click -= EditEmailOnClicked;
            }

            base.UnsubscribeFromViewEvents();
		}

		protected override void Cleanup()
		{
			_softCopyDetailsTextView = null;
            _priceTextView = null;
            _fromTextView = null;
			_toTextView = null;
			_pencilImageView = null;
			_emailEditText = null;

			_startDayTextView = null;
			_startMonthTextView = null;
			_startYearTextView = null;

			_endDayTextView = null;
			_endMonthTextView = null;
			_endYearTextView = null;

			_startDateContainer = null;
			_endDateContainer = null;

			base.Cleanup();
		}

		#endregion

		#region Event handlers

		private void StartDateContainerOnClicked(object sender, EventArgs e)
		{
			// Starts the start-date command without waiting for it, so the click handler returns
			// at once.
			ViewModel?.SelectStartDateAsyncCommand?.ExecuteAsync();
		}

		private void EndDateContainerOnClicked(object sender, EventArgs e)
		{
			ViewModel?.SelectEndDateAsyncCommand?.ExecuteAsync();
		}

		/// <summary>
		/// Copies each text change into the view model.
		/// </summary>
		private void EmailEditTextOnTextChanged(object sender, string text)
		{
			if(ViewModel != null)
			{
                ViewModel.Email = text;
                // The cursor is moved after the assignment, so it stays at the end of the text
                // even if the Email change re-sets the field through UpdateEmail.
                SetEmailEditTextCursorAtEnd();
            }
		}

		#endregion

		#region Private helpers

		private void UpdateStartDate()
		{
			// With no view model the three labels are blanked instead of keeping an earlier date.
			if(ViewModel == null)
			{
				_startDayTextView.ClearText();
				_startMonthTextView.ClearText();
				_startYearTextView.ClearText();
				return;
			}

			  // "dd" gives a two-digit day (5 becomes "05"), "MMMM" the full month name in the
			  // current culture, and "yyyy" a four-digit year.
			  _startDayTextView?.SetText(ViewModel.StartDate.ToString("dd"));
			 _startMonthTextView?.SetText(ViewModel.StartDate.ToString("MMMM"));
			 _startYearTextView?.SetText(ViewModel.StartDate.ToString("yyyy"));
		}

		private void UpdateEndDate()
		{
			if(ViewModel == null)
			{
				_endDayTextView.ClearText();
				_endMonthTextView.ClearText();
				_endYearTextView.ClearText();
                return;
			}

			_endDayTextView?.SetText(ViewModel.EndDate.ToString("dd"));
			_endMonthTextView?.SetText(ViewModel.EndDate.ToString("MMMM"));
			_endYearTextView?.SetText(ViewModel.EndDate.ToString("yyyy"));
		}

		private void UpdateEmail()
		{
			_emailEditText?.SetText(ViewModel?.Email);
		}

        private void EditEmailOnClicked(object sender, EventArgs e)
        {
            // Stops when the field or its inner EditText is missing, since the cursor helper below
            // reads EditText directly.
            if(_emailEditText?.EditText == null)
			{
				return;
			}

			_emailEditText.ShowKeyboard();

			SetEmailEditTextCursorAtEnd();
		}

		private void SetEmailEditTextCursorAtEnd()
		{
            // Places the cursor after the last character; null text counts as length 0.
            _emailEditText.EditText.SetSelection(_emailEditText.EditText.Text?.Length ?? 0);
		}
		#endregion
	}
}
