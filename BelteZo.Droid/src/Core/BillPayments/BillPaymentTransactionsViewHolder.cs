/*
 * Binds one bill payment history row. SetupControls reads the BillPaymentCellViewModel held in
 * Data and, from its transaction, sets the status badge, an optional month header, the nickname,
 * the provider name, the formatted amount and a date line. Controls are looked up once in
 * FindControls and reused on every later bind, so each bind must set every value it owns. A tap
 * runs the command handed in by the adapter with the row's model and does not wait for it, and
 * Cleanup drops the references the holder keeps.
 */
namespace BelteZo.Droid.Core.BillPayments
{
    using Android.Content;
    using Android.Views;
    using Android.Widget;
    using AndroidX.AppCompat.Widget;
    using BelteZo.Droid.Base;
    using BelteZo.Base.Commands;
    using BelteZo.Core.Helpers;
    using BelteZo.Core.Modules.BillPayments;
    using BelteZo.Droid.Helpers;
    using BelteZo.Localization;
    using BelteZo.Models.BillPayments;
    using BelteZo.Base.Services.Helpers;
    using BelteZo.Base.Utilities;
    using StringsHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;

    public class BillPaymentTransactionsViewHolder : ViewHolderBase
    {
        #region Fields

        private TextView _statusTextView;
        private LinearLayout _statusLayout;
        private AppCompatImageView _transferTypeImageView;
        /// <summary>
        /// Custom format with two-digit day and month and a four-digit year; each "/" becomes the
        /// current culture's date separator when formatted.
        /// </summary>
        private const string OutputDateFormat = "dd/MM/yyyy";
        private TextView _beneficiaryFullNameTextView;
        private TextView _sendAmountTextView;
        private TextView _receiveAmountTextView;
        private TextView _dateSentTextView;
        private Context _context;
        private TextView _dateTitleTextView;

        /// <summary>
        /// Supplied by the adapter at construction, executed with this row's model on tap, and
        /// released in Cleanup.
        /// </summary>
        private IAsyncCommand<BillPaymentCellViewModel> _itemSelectedAsyncCommand;

        #endregion Fields

        public BillPaymentTransactionsViewHolder(Context context, View itemView, IAsyncCommand<BillPaymentCellViewModel> itemSelectedCommand)
            : base(itemView)
        {
            _context = context;
            _itemSelectedAsyncCommand = itemSelectedCommand;
        }

        #region Methods

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _statusLayout = view.FindViewById<LinearLayout>(Resource.Id.status_layout);
            _statusTextView = view.FindViewById<TextView>(Resource.Id.status_textView);
            _beneficiaryFullNameTextView = view.FindViewById<TextView>(Resource.Id.bill_payments_transactions_beneficiary_fullname);
            _sendAmountTextView = view.FindViewById<TextView>(Resource.Id.bill_payments_transactions_send_amount);
            _receiveAmountTextView = view.FindViewById<TextView>(Resource.Id.bill_payments_transactions_receive_amount);
            _dateSentTextView = view.FindViewById<TextView>(Resource.Id.bill_payments_transactions_date_sent);
            _transferTypeImageView = view.FindViewById<AppCompatImageView>(Resource.Id.bill_payments_transactions_transferType_imageView);
            _dateTitleTextView = view.FindViewById<TextView>(Resource.Id.bill_payments_transactions_date);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // When Data is null or holds another type, nothing is bound and the controls keep
            // whatever they showed before.
            if (Data is BillPaymentCellViewModel model)
            {
                var transaction = model.Data;
                if (_statusLayout != null)
                {
                    // Grey is applied first so that a holder recycled from a pending row does not
                    // keep orange text; only PENDING overrides it below.
                    _statusTextView?.SetTextColor(ResourceHelpers.GetColor(_context, Resource.Color.txt_grey_color));
                    // Status matching ignores case, so "pending" and "PENDING" both select the
                    // pending badge.
                    if (StringsHelpers.EqualsCI(transaction.Status, "PENDING"))
                    {
                        _statusLayout.SetBackgroundResource(Resource.Drawable.status_pending_bg);
                        _statusTextView?.SetTextColor(ResourceHelpers.GetColor(_context, Resource.Color.txt_orange_color));
                    }
                    else if (StringsHelpers.EqualsCI(transaction.Status, "FAILED"))
                    {
                        _statusLayout.SetBackgroundResource(Resource.Drawable.status_failed_bg);
                    }
                    else if (StringsHelpers.EqualsCI(transaction.Status, "SUCCESSFUL"))
                    {
                        _statusLayout.SetBackgroundResource(Resource.Drawable.status_bg);
                    }
                }
                _statusTextView?.SetText(transaction.Status.ToTitleCase());

                // The header shows only on a month's first row; it is hidden explicitly because a
                // recycled holder may have shown it for an earlier row.
                if (model.IsFirstPaymentInMonth)
                {
                    _dateTitleTextView?.SetVisible(true);
                    _dateTitleTextView?.SetText(BelteZo.Core.Helpers.StringsHelpers.GetLongFormatMonthAndYear(transaction.PaymentDate));
                } else
                {
                    _dateTitleTextView?.SetVisible(false);
                }

                _beneficiaryFullNameTextView?.SetText(transaction.NickName);
                _receiveAmountTextView.SetText(transaction.ProviderName);
                _sendAmountTextView?.SetText(transaction.PaymentAmount.GetFormattedAmountWithDecimalsAndCurrency());

                // Pending payments show the date alone; any other status puts the localized
                // BillPayments_BillPaidOn text directly before the date, with no space added here.
                if (StringsHelpers.EqualsCI(transaction.Status, "PENDING"))
                {
                    _dateSentTextView.SetText(transaction.PaymentDate.ToString(OutputDateFormat));
                }
                else
                {
                    _dateSentTextView.SetText(LocalizationHelpers.GetString("BillPayments_BillPaidOn") + transaction.PaymentDate.ToString(OutputDateFormat));
                }
            }
        }

        protected override void Cleanup()
        {
            _itemSelectedAsyncCommand = null;

            _beneficiaryFullNameTextView = null;
            _sendAmountTextView = null;
            _receiveAmountTextView = null;
            _dateSentTextView = null;
            _transferTypeImageView = null;
            _context = null;

            base.Cleanup();
        }

        protected override void OnItemViewClick()
        {
            if (Data is BillPaymentCellViewModel model)
            {
                // The command is not awaited, so the click handler returns at once; after Cleanup
                // the command is null and a tap does nothing.
                _itemSelectedAsyncCommand?.ExecuteAsync(model).FireAndForgetSafeAsync();
            }
        }

        #endregion Methods
    }
}
