/*
 * Binds one card transaction to a list row: merchant name, formatted amount, transaction day, and
 * a month header shown only on the first transaction of a month. FindControls looks the views up,
 * and SetupControls fills them from the base class's Data. Data must be a CardTransaction, or the
 * row's views are not changed.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Models.Api;
using System.Globalization;

namespace BelteZo.Droid.Core.Dashboard
{
    public class TransactionViewHolder : ViewHolderBase
    {
        #region Fields

        /// <summary>
        /// Both formats are applied with the invariant culture, so month names are English whatever
        /// the device language. The row shows a two-digit day with the full month name, and the
        /// header shows the full month name with a four-digit year.
        /// </summary>
        private const string TransactionDateFormat = "dd MMMM";
        private const string HeaderDateFormat = "MMMM yyyy";

        /// <summary>
        /// Passed to the amount formatter in SetupAmountTextView.
        /// </summary>
        private readonly Context _context;

        private TextView _merchantNameTextView;
        private TextView _amountTextView;
        private TextView _headerDateTextView;
        private TextView _transactionDateTextView;

        #endregion

        #region Constructors

        public TransactionViewHolder(Context context, View itemView) : base(itemView)
        {
            _context = context;
        }

        #endregion

        #region Override methods

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _merchantNameTextView = view.FindViewById<TextView>(Resource.Id.transactionMerchantName);
            _amountTextView = view.FindViewById<TextView>(Resource.Id.transactionAmountTextView);
            _headerDateTextView = view.FindViewById<TextView>(Resource.Id.transactionsHeaderDateTextView);
            _transactionDateTextView = view.FindViewById<TextView>(Resource.Id.transactionDateTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            if (Data is CardTransaction transaction)
            {
                SetupAmountTextView(transaction);
                _merchantNameTextView?.SetText(transaction.MerchantName);
                _transactionDateTextView?.SetText(transaction.Date.ToString(TransactionDateFormat, CultureInfo.InvariantCulture));

                // Rows that do not start a month hide the header and clear its text, so a reused
                // row cannot keep showing an earlier month.
                var showDate = transaction?.IsFirstInMonth ?? false;
                _headerDateTextView?.SetVisible(showDate);
                _headerDateTextView?.SetText(showDate ? transaction.Date.ToString(HeaderDateFormat, CultureInfo.InvariantCulture) : string.Empty);
            }
        }

        protected override void Cleanup()
        {
            _merchantNameTextView = null;
            _amountTextView = null;

            base.Cleanup();
        }

        private void SetupAmountTextView(CardTransaction transaction)
        {
            // A null transaction or a null Amount passes null to the formatter instead of failing
            // here.
            var formattedText = CardBalanceHelpers.GetFormattedCardTransactionAmount(_context, transaction?.Amount?.Amount, 2);
            _amountTextView?.SetTextFormatted(formattedText);
        }

        #endregion
    }
}
