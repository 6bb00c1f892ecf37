/*
 * Binds one row of a money transfer history list. FindControls caches the row's views, and
 * SetupControls must run after it, because it fills those views from the
 * MoneyTransferCellViewModel held in Data. Cleanup drops the cached references. A tap passes the
 * same cell to the injected async command.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Localization;
using StringsHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    /// <summary>
    /// Recycled rows are rebound through SetupControls, so any view that a bind does not touch
    /// keeps what an earlier item set.
    /// </summary>
    public class MoneyTransferHistoryViewHolder : ViewHolderBase
    {
        private TextView _statusTextView;
        private LinearLayout _statusLayout;
        private AppCompatImageView _transferTypeImageView;
        private TextView _beneficiaryFullNameTextView, _sendAmountTextView,
            _receiveAmountTextView, _dateSentTextView , _phoneNumberTextView;
        /// <summary>
        /// Set to null by Cleanup; OnItemViewClick checks it with ?., so a tap after cleanup does
        /// nothing.
        /// </summary>
        private IAsyncCommand<MoneyTransferCellViewModel> _itemSelectedAsyncCommand;
        /// <summary>
        /// Kept only to resolve the status text color in SetupControls.
        /// </summary>
        private Context _context;
        private TextView _monthYearTextView;
        private LinearLayout _cashPickupPinInfoContainer;
        private TextView _cashPickupPinInfo;

        public MoneyTransferHistoryViewHolder(Context context, View itemView, IAsyncCommand<MoneyTransferCellViewModel> itemSelectedCommand) : base(itemView)
        {
            _context = context;
            _itemSelectedAsyncCommand = itemSelectedCommand;
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);
            _statusLayout = view.FindViewById<LinearLayout>(Resource.Id.statusLayout);
            _statusTextView = view.FindViewById<TextView>(Resource.Id.statusTextView);
            _beneficiaryFullNameTextView = view.FindViewById<TextView>(Resource.Id.beneficiaryFullNameTextView);
            _sendAmountTextView = view.FindViewById<TextView>(Resource.Id.sendAmountTextView);
            _receiveAmountTextView = view.FindViewById<TextView>(Resource.Id.receiveAmountTextView);
            _dateSentTextView = view.FindViewById<TextView>(Resource.Id.dateSentTextView);
            _transferTypeImageView = view.FindViewById<AppCompatImageView>(Resource.Id.transferTypeImageView);
            _phoneNumberTextView = view.FindViewById<TextView>(Resource.Id.phoneNumberTextView);
            _monthYearTextView = view.FindViewById<TextView>(Resource.Id.monthYearTextView);
            _cashPickupPinInfoContainer = view.FindViewById<LinearLayout>(Resource.Id.cashPickupPinInfoContainer);
            _cashPickupPinInfo = view.FindViewById<TextView>(Resource.Id.cashPickupPinInfo);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            // When Data holds another type or null, no view is updated and the row keeps its
            // previous contents.
            if (Data is MoneyTransferCellViewModel cell)
            {
                var item = cell.Data;
                UIHelpers.SetText(_monthYearTextView, BelteZo.Core.Helpers.StringsHelpers.GetLongFormatMonthAndYear(item.DateSent));
                // The month and year header shows only on the first transfer of each month,
                // grouping the list under month headings.
                UIHelpers.SetVisible(_monthYearTextView, cell.IsFirstTransferInMonth, false);

                // The text color is set on every bind, whichever status follows, so all statuses
                // share one text color.
                _statusTextView?.SetTextColor(ResourceHelpers.GetColor(_context, Resource.Color.mts_WhiteTwo));
                // Status is matched case-insensitively against five values. Any other value sets
                // no background, so a recycled row keeps the drawable of its last known status.
                if (StringsHelpers.EqualsCI(item.Status, "STARTED"))
                    _statusLayout?.SetBackgroundResource(Resource.Drawable.mt_status_started_drawable);
                else if (StringsHelpers.EqualsCI(item.Status, "PENDING"))
                    _statusLayout?.SetBackgroundResource(Resource.Drawable.mt_status_pending_drawable);
                else if (StringsHelpers.EqualsCI(item.Status, "FAILED"))
                    _statusLayout?.SetBackgroundResource(Resource.Drawable.mt_status_failed_drawable);
                else if (StringsHelpers.EqualsCI(item.Status, "SUCCESSFUL"))
                    _statusLayout?.SetBackgroundResource(Resource.Drawable.mt_status_successful_drawable);
                else if (StringsHelpers.EqualsCI(item.Status, "REVERSED"))
                    _statusLayout?.SetBackgroundResource(Resource.Drawable.mt_status_reversed_drawable);

                // Only REVERSED is replaced by a localized string. Every other status is shown
                // from its raw value, passed through ToTitleCase.
                var status = StringsHelpers.EqualsCI(item.Status, "REVERSED") ? Strings.MT_Status_Reversed : item.Status;
                UIHelpers.SetText(_statusTextView, StringsHelpers.ToTitleCase(status));
                UIHelpers.SetText(_beneficiaryFullNameTextView, item.BeneficiaryFullName);
                UIHelpers.SetText(_sendAmountTextView, CurrencyHelpers.GetFormattedAmountWithDecimalsAndCurrency(item.SendAmount));
                UIHelpers.SetText(_receiveAmountTextView, CurrencyHelpers.GetFormattedAmountWithDecimalsAndCurrency(item.ReceiveAmount));

                // Stays empty for any method other than the three checked below. The sent line is
                // then formatted with an empty type, and the pin container's visibility is left
                // unchanged.
                string transferType = string.Empty;
                if (StringsHelpers.EqualsCI(item.TransferMethod, "BANKTRANSFER"))
                {
                    transferType = LocalizationHelpers.GetString("BankTransfer");
                    UIHelpers.SetVisible(_cashPickupPinInfoContainer, false, false);
                }
                else if (StringsHelpers.EqualsCI(item.TransferMethod, "CASHPICKUP"))
                {
                    transferType = LocalizationHelpers.GetString("Cash_Transfer");
                    // The pin container appears only when cash pickup details carry a pin. The pin
                    // itself is never written into the row.
                    if (item != null && item.CashPickupTransferDetails?.CashPickupPin != null)
                    {
                        UIHelpers.SetVisible(_cashPickupPinInfoContainer, true, false);
                    }
                    else
                    {
                        UIHelpers.SetVisible(_cashPickupPinInfoContainer, false, false);
                    }
                    // The localized message is formatted with an empty string as its only
                    // argument, so its placeholder renders as nothing.
                    UIHelpers.SetText(_cashPickupPinInfo, string.Format(LocalizationHelpers.GetString("Check_16_Digit_Pin_Without_Digit"),""));
                }
                else if (StringsHelpers.EqualsCI(item.TransferMethod, "WALLET"))
                {
                    // The wallet label joins two localized words with a space.
                    transferType = $"{LocalizationHelpers.GetString("MoneyTransfer_Wallet")} {LocalizationHelpers.GetString("Transfer")}";
                    UIHelpers.SetVisible(_cashPickupPinInfoContainer, false, false);
                }

                // In a custom format string, "/" is replaced by the current culture's date
                // separator. The text is therefore day, month and four-digit year in that order,
                // but not always slash-separated.
                string dateAsString = string.Format("{0:dd/MM/yyyy}", item.DateSent);
                // The localized template receives the transfer type as argument 0 and the
                // formatted date as argument 1.
                UIHelpers.SetText(_dateSentTextView, string.Format(LocalizationHelpers.GetString("Money_Transfer_Sent"), transferType, dateAsString));

                // The icon is chosen from the same three method values. An unknown method sets no
                // icon, so a recycled row keeps its last one.
                if (StringsHelpers.EqualsCI(item.TransferMethod, "BANKTRANSFER"))
                    _transferTypeImageView.SetBackgroundResource(Resource.Drawable.bank_account_icon);
                else if (StringsHelpers.EqualsCI(item.TransferMethod, "CASHPICKUP"))
                    _transferTypeImageView.SetBackgroundResource(Resource.Drawable.ic_cash);
                else if (StringsHelpers.EqualsCI(item.TransferMethod, "WALLET"))
                    _transferTypeImageView.SetBackgroundResource(Resource.Drawable.ic_mobile_transfer);
            }
        }

        /// <summary>
        /// Clears the command, the context and five of the cached views before the base cleanup.
        /// The status, month, and pin views keep their references.
        /// </summary>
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
            if (Data is MoneyTransferCellViewModel moneyTransferCellViewModel)
            {
                // The command's task is not awaited, so the click handler returns at once while
                // the command runs.
                _itemSelectedAsyncCommand?.ExecuteAsync(moneyTransferCellViewModel).FireAndForgetSafeAsync();
            }
        }
    }
}
