/*
 * Binds one policy installment row: the due date, the amount, a status text coloured by status,
 * and an optional pay-now button. Views are looked up in FindControls, and the click handler is
 * attached and detached through the view-event hooks. SetupControls fills the row from the bound
 * Data. A click passes the currently bound installment to the command supplied by the adapter.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Models.ILOE;

namespace BelteZo.Droid.Core.ILOE
{
	internal class ILOEPolicyInstallmentViewHolder : ViewHolderBase
	{

		private TextView? _dateTextView;
		private TextView? _amountTextView;
		private TextView? _statusTextView;
		private Context? _context;
		private ButtonWithSpinner? _payNowButton;

		/// <summary>
		/// Installment enabled or disabled
		/// </summary>
		public bool EnablePayNow { get; set; }

		/// <summary>
		/// The adapter passes the same command to every row it creates; here it runs with this
		/// row's installment when pay-now is tapped.
		/// </summary>
		private IAsyncCommand<ILOEPolicyInstallment> _payNowCommandAsync;

		public ILOEPolicyInstallmentViewHolder (View itemView, IAsyncCommand<ILOEPolicyInstallment> payNowCommandAsync) : base (itemView)
		{
			_payNowCommandAsync = payNowCommandAsync;
		}

		protected override void FindControls (View view)
		{
			base
				.FindControls (view);

			_dateTextView = view.FindViewById<TextView> (Resource.Id.textViewDate);
			_amountTextView = view.FindViewById<TextView> (Resource.Id.textViewAmount);
			_payNowButton = view.FindViewById<ButtonWithSpinner> (Resource.Id.buttonPayNow);
			_statusTextView = view.FindViewById<TextView> (Resource.Id.textViewStatus);
		}

		protected override void SubscribeToViewEvents ()
		{
			base
				.SubscribeToViewEvents ();

			_payNowButton?.BindClick (PayNowButtonClick);
		}

		protected override void UnsubscribeFromViewEvents ()
		{
			_payNowButton?.UnbindClick (PayNowButtonClick);
			base
				.UnsubscribeFromViewEvents ();
		}

		protected override void SetupControls ()
		{
			base
				.SetupControls ();

			// Hidden first so that the button stays hidden when Data is not an installment or the
			// date view is missing.
			_payNowButton?.SetVisible (false, false);

			if (Data is not ILOEPolicyInstallment item)
				return;
			{
				if (_dateTextView is null)
					return;

				_dateTextView.SetText (item.DueDate.ToString ("MMMM dd, yyyy"));
				var amount = item.Amount?.Currency + " " + item.Amount?.Amount;
				// With currency AED, amount 120 and status Paid, the amount reads " | AED 120" so
				// it follows the status text. With a blank status it is just "AED 120".
				amount = string .IsNullOrWhiteSpace (item .Status) ? amount : $" | {amount}";
				_amountTextView?.SetText (amount);
				_statusTextView?.SetText ($"{item .Status} ");

				_payNowButton?.SetVisible (item?.PayNow is not null);

				var text = SpannableHelpers .GetFormattedText (Application.CurrentActivity, Resource.Style.TextAppearance_C3Theme_Paragraph_Medium_Semibold,
					item?.PayNow?.Text, Resource.Color.foregroundColorPrimaryInverted,
					11, false);

				_payNowButton?.SetTextFormatted (text);
				if (_payNowButton is not null) {
					// Enabled only when pay-now data exists and its IsEnabled is true. A missing
					// PayNow leaves the button disabled as well as hidden.
					_payNowButton .Enabled = item?.PayNow?.IsEnabled == true;
				}

				// Paid, Overdue and Upcoming are matched through EqualsCI, and each gets its own
				// text colour. Any other status gets a background drawable instead.
				if (item .Status .EqualsCI ("Paid")) {
					_statusTextView?.SetTextColor (ResourceHelpers .GetColor (Application .CurrentActivity, Resource .Color .iloPaymentStatusTextColor));
				}
				else if (item .Status .EqualsCI ("Overdue")) {
					_statusTextView?.SetTextColor (ResourceHelpers .GetColor (Application .CurrentActivity, Resource .Color .textColorError));
				}
				else if (item .Status .EqualsCI ("Upcoming")) {
					_statusTextView?.SetTextColor (ResourceHelpers .GetColor (Application .CurrentActivity, Resource .Color .paragraphTextColorSecondary));
				}
				else {
					_statusTextView?.SetBackgroundResource (Resource .Drawable .il_payment_status_background);
				}
			}
		}

		protected override void Cleanup ()
		{
			base
				.Cleanup ();
		}

		private void PayNowButtonClick (object sender , EventArgs e)
		{
			// Data is read at click time, so a recycled holder sends whichever installment it
			// currently shows. The command's task is not awaited here.
			if (Data is ILOEPolicyInstallment installment) {
				_payNowCommandAsync
					.ExecuteAsync (installment)
					.FireAndForgetSafeAsync ();
			}
		}
	}
}
