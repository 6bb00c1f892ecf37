/*
 * Binds one row of the transfer history list from a MoneyTransferCellViewModel, whose Data
 * property holds the transfer. SetupControls writes the month header, the coloured status badge,
 * the beneficiary name, the amount, the sent date and the phone number. The cell view model
 * decides whether this row starts a new month. Tapping the row passes the whole cell view model to
 * the injected command without awaiting it.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Base.Utilities;

namespace BelteZo.Droid.Core.MoneyTransfer.DirectTransfer
{
    public class DirectTransferHistoryViewHolder : ViewHolderBase
    {
        #region Fields

        TextView _statusTextView;
        LinearLayout _statusLayout;
        TextView _beneficiaryFullNameTextView;
        TextView _sendAmountTextView;
        TextView _dateSentTextView;
        TextView _phoneNumberTextView;
        TextView _monthYearTextView;

        /// <summary>
        /// May be null, in which case row taps are ignored.
        /// </summary>
        IAsyncCommand<MoneyTransferCellViewModel> _itemSelectedAsyncCommand;
        /// <summary>
        /// Used only to look up colours in SetupControls.
        /// </summary>
        Context _context;
        #endregion

        #region Constructors
        public DirectTransferHistoryViewHolder(Context context, View itemView, IAsyncCommand<MoneyTransferCellViewModel> itemSelectedCommand) : base(itemView)
        {
            _context = context;
            _itemSelectedAsyncCommand = itemSelectedCommand;
        }
        #endregion

        #region Methods
        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _statusLayout = view.FindViewById<LinearLayout>(Resource.Id.status_layout);
            _statusTextView = view.FindViewById<TextView>(Resource.Id.status_textview);
            _beneficiaryFullNameTextView = view.FindViewById<TextView>(Resource.Id.beneficiary_fullname_textview);
            _sendAmountTextView = view.FindViewById<TextView>(Resource.Id.send_amount_textview);
            _dateSentTextView = view.FindViewById<TextView>(Resource.Id.datesent_textview);
            _phoneNumberTextView = view.FindViewById<TextView>(Resource.Id.phone_number_textview);
            _monthYearTextView = view.FindViewById<TextView>(Resource.Id.month_header_textview);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            if (Data is MoneyTransferCellViewModel moneyTransferCellViewModel)
            {
                // The transfer behind this row. Every field shown below is read from it.
                var moneyTransfer = moneyTransferCellViewModel.Data;
                // The month header is bound on every row, but it only takes up visible space on
                // the first transfer of each month. Other rows hide it while keeping its space,
                // because setToInvisibleInsteadOfGone is true.
                _monthYearTextView.SetText(BelteZo.Core.Helpers.StringsHelpers.GetLongFormatMonthAndYear(moneyTransfer.DateSent));
                _monthYearTextView.SetVisible(moneyTransferCellViewModel.IsFirstTransferInMonth, setToInvisibleInsteadOfGone: true);

                // White is the default text colour. Only the PENDING branch below overrides it.
                _statusTextView?.SetTextColor(ResourceHelpers.GetColor(_context, Resource.Color.white));

                // Badge backgrounds are changed only when the status layout exists in this row's
                // view. The status text is still set further down either way.
                if (_statusLayout != null)
                {
                    _statusTextView?.SetTextColor(ResourceHelpers.GetColor(_context, Resource.Color.white));

                    // Compared case-insensitively. PENDING gets the pending background and black
                    // text. FAILED, SUCCESSFUL and REVERSED each get their own background with
                    // white text. Any other value leaves the layout's current background
                    // unchanged.
                    if (moneyTransfer.Status.EqualsCI("PENDING"))
                    {
                        _statusLayout.SetBackgroundResource(Resource.Drawable.pending_status_background);
                        _statusTextView?.SetTextColor(ResourceHelpers.GetColor(_context, Resource.Color.primary_black));
                    }
                    else if (moneyTransfer.Status.EqualsCI("FAILED"))
                    {
                        _statusLayout.SetBackgroundResource(Resource.Drawable.failed_status_background);
                    }

                    else if (moneyTransfer.Status.EqualsCI("SUCCESSFUL"))
                    {
                       _statusLayout.SetBackgroundResource(Resource.Drawable.approved_status_background);
                    }

                    else if (moneyTransfer.Status.EqualsCI("REVERSED"))
                    {
                        _statusLayout.SetBackgroundResource(Resource.Drawable.denied_status_background);
                    }

                }
                _statusTextView?.SetText(moneyTransfer.Status.ToTitleCase());
                _beneficiaryFullNameTextView?.SetText(moneyTransfer.BeneficiaryFullName);
                // The amount is formatted with decimals and currency by the shared helper, not by
                // this holder.
                _sendAmountTextView?.SetText(moneyTransfer.SendAmount.GetFormattedAmountWithDecimalsAndCurrency());
                // In a custom .NET date format, '/' stands for the current culture's date
                // separator. The day and month are two digits and the year is four. The "Sent on"
                // prefix is not localized.
                string datesent = $"Sent on {moneyTransfer.DateSent:dd/MM/yyyy}";
                _dateSentTextView?.SetText(datesent);
                _phoneNumberTextView.SetText(moneyTransfer.BeneficiaryPhoneNumber);
            }
        }

        /// <summary>
        /// Drops the command, the context and three of the text views before the base cleanup runs.
        /// </summary>
        protected override void Cleanup()
        {
            _itemSelectedAsyncCommand = null;
            _beneficiaryFullNameTextView = null;
            _sendAmountTextView = null;
            _dateSentTextView = null;
            _context = null;
            base.Cleanup();
        }

        /// <summary>
        /// Does nothing unless Data is a MoneyTransferCellViewModel and a command was supplied. The
        /// task goes to FireAndForgetSafeAsync rather than being awaited.
        /// </summary>
        protected override void OnItemViewClick()
        {
            if (Data is MoneyTransferCellViewModel moneyTransferCellViewModel)
            {
                if (_itemSelectedAsyncCommand == null)
                {
                    return;
                }

                _itemSelectedAsyncCommand.ExecuteAsync(moneyTransferCellViewModel).FireAndForgetSafeAsync();
            }
        }
        #endregion
    }
}
