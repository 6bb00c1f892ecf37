/*
 * Renders one row of a buy-now-pay-later installment schedule. It sets a progress bar to the row's
 * 1-based position out of the total installment count, shows that position as text, and shows the
 * installment description and a "currency amount" price as styled spannable text. FindControls
 * caches the row's views, and SetupControls fills them from the bound Data. The first row is drawn
 * in color primary40 and every later row in primary50.
 */
using Android.Content;
using Android.Views;
using Android.Widget;

using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Models.BNPL;

namespace BelteZo.Droid.Core.BNPL
{
	public class BNPLOrderSummaryViewHolder : ViewHolderBase
	{
		#region Private Fields

		private TextView _priceTextView;
		private TextView _monthName;
		private ProgressBar _installmentProgress;
		private TextView _progressTextView;

		private Context _context;
		/// <summary>
		/// Set once at construction and used as the progress bar maximum for this row.
		/// </summary>
		private readonly int _totalInstallments;

		#endregion

		#region Constructors

		public BNPLOrderSummaryViewHolder(Context context, View itemView, int totalInstallments) : base(itemView)
		{
			_context = context;
			_totalInstallments = totalInstallments;
		}

		#endregion

		#region Override Methods

		protected override void FindControls(View view)
		{
			base.FindControls(view);

			_monthName = view.FindViewById<TextView>(Resource.Id.MonthName);
			_priceTextView = view.FindViewById<TextView>(Resource.Id.PriceTextView);
			_installmentProgress = view.FindViewById<ProgressBar>(Resource.Id.InstallmentProgress);
			_progressTextView = view.FindViewById<TextView>(Resource.Id.ProgressTextView);
		}

		protected override void SetupControls()
		{
			base.SetupControls();

			// Returns without touching any view when the bound data is not a BNPLInstallment or
			// the layout has no progress bar, so the text views keep whatever they showed before.
			if (Data is not BNPLInstallment installment || _installmentProgress == null)
			{
				return;
			}

			_installmentProgress.Max = _totalInstallments;
			// LayoutPosition is zero-based, so adding one makes the first row read 1. For example,
			// the third row of a 6-installment plan shows progress 3 of 6 and the text "3".
			_installmentProgress.Progress = LayoutPosition + 1;

			UIHelpers.SetText(_progressTextView, (LayoutPosition + 1).ToString());

			// Payment method name/description
			if (LayoutPosition == 0)
			{
				// Only the row at position 0 uses primary40. The else branch is identical apart
				// from its primary50 color.
				var paymentMethodDescriptionFormatted = SpannableHelpers.GetFormattedText(_context, Resource.Style.MontserratRegularTextView, installment.Description, Resource.Color.primary40, 14);
				_monthName.TextFormatted = SpannableHelpers.Concat(paymentMethodDescriptionFormatted);

				// Price
				var priceFormatted = $"{installment.InstallmentAmount.Currency} {installment.InstallmentAmount.Amount}";

				// The price string is the currency, a space, then the amount, so currency X and
				// amount 250 give "X 250".
				var priceFormattedFormatted = SpannableHelpers.GetFormattedText(_context, Resource.Style.MontserratRegularTextView, priceFormatted, Resource.Color.primary40, 14);
				_priceTextView.TextFormatted = SpannableHelpers.Concat(priceFormattedFormatted);
			}
			else
			{
				var paymentMethodDescriptionFormatted = SpannableHelpers.GetFormattedText(_context, Resource.Style.MontserratRegularTextView, installment.Description, Resource.Color.primary50, 14);
				_monthName.TextFormatted = SpannableHelpers.Concat(paymentMethodDescriptionFormatted);

				// Price
				var priceFormatted = $"{installment.InstallmentAmount.Currency} {installment.InstallmentAmount.Amount}";

				var priceFormattedFormatted = SpannableHelpers.GetFormattedText(_context, Resource.Style.MontserratRegularTextView, priceFormatted, Resource.Color.primary50, 14);
				_priceTextView.TextFormatted = SpannableHelpers.Concat(priceFormattedFormatted);
			}
		}

		#endregion
	}
}
