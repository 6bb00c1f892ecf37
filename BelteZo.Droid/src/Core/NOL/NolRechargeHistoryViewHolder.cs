/*
 * Fills one history row from the NolRechargeCellViewModel held in Data, and runs the adapter's
 * selection command when the row is tapped. FindControls looks up the row's child views once and
 * keeps them in fields. SetupControls then reads the bound cell and sets the badge colour, the
 * status text, the month heading, the name, the provider, the amount and the date. Because rows
 * are recycled, each visible state is set on every bind, including the hidden heading and the
 * default black status colour. Cleanup drops the command, the context and most of the cached views
 * before the base cleanup runs.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.NOL;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Base.Utilities;

namespace BelteZo.Droid.Core.NOL
{
    /// <summary>
    /// Row for one recharge in the history list, with a status badge, an optional month heading and
    /// the payment date.
    /// </summary>
    public class NolRechargeHistoryViewHolder : ViewHolderBase
    {
        /// <summary>
        /// The command is the one the adapter held when it created this row. It can be null, and
        /// OnItemViewClick then does nothing.
        /// </summary>
        public NolRechargeHistoryViewHolder(Context context, View itemView,
            IAsyncCommand<NolRechargeCellViewModel> itemSelectedCommand)
            : base(itemView)
        {
            this._context = context;
            this._itemSelectedAsyncCommand = itemSelectedCommand;
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            // FindViewById returns null when the layout has no such id, which is why most uses
            // below go through "?." or UIHelpers.
            this._statusLayout = view.FindViewById<LinearLayout>(Resource.Id.StatusLayout);
            this._statusTextView = view.FindViewById<TextView>(Resource.Id.StatusTextView);
            this._beneficiaryFullNameTextView = view.FindViewById<TextView>(Resource.Id.BeneficiaryFullNameTextView);
            this._sendAmountTextView = view.FindViewById<TextView>(Resource.Id.SendAmountTextView);
            this._receiveAmountTextView = view.FindViewById<TextView>(Resource.Id.ReceiveAmountTextView);
            this._dateSentTextView = view.FindViewById<TextView>(Resource.Id.DateSentTextView);
            this._dateTitleTextView = view.FindViewById<TextView>(Resource.Id.DateTitleTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // If Data isn't a NolRechargeCellViewModel, or its Data is null, nothing is set, so
            // the row keeps the values from its previous binding.
            if (this.Data is NolRechargeCellViewModel cell)
            {
                var data = cell.Data;

                if(data== null) return;

                
                if (_statusLayout != null)
                {
                    // Reset the text to black first, because only PENDING overrides it. This way a
                    // recycled row doesn't keep the orange colour.
                    this._statusTextView?.SetTextColor(ResourceHelpers.GetColor(this._context, Resource.Color.c3BlackColor));
                    // The status check ignores case. A status other than these three keeps the
                    // badge background from the previously bound row.
                    if (data.Status.EqualsCI("PENDING"))
                    {
                        this._statusLayout.SetBackgroundResource(Resource.Drawable.light_orange_rounded);
                        this._statusTextView?.SetTextColor(ResourceHelpers.GetColor(this._context, Resource.Color.c3OrangeColor));
                    }
                    else if (data.Status.EqualsCI("FAILED"))
                    {
                        this._statusLayout.SetBackgroundResource(Resource.Drawable.light_red_rounded);
                    }
                    else if (data.Status.EqualsCI("SUCCESSFUL"))
                    {
                        this._statusLayout.SetBackgroundResource(Resource.Drawable.light_green_rounded);
                    }
                }

                // The status text is set even when the badge layout is missing. Only its
                // background and colour depend on _statusLayout.
                this._statusTextView?.SetText(data.Status.ToTitleCase());

                // The month heading shows only on the first payment of each month. It has to be
                // hidden explicitly otherwise, because rows are recycled.
                if (cell.IsFirstPaymentInMonth)
                {
                    this._dateTitleTextView?.SetVisible();
                    // The heading is the long month-and-year form of this row's own PaymentDate,
                    // so it names the month the row belongs to.
                    this._dateTitleTextView?.SetText(BelteZo.Core.Helpers.StringsHelpers.GetLongFormatMonthAndYear(data.PaymentDate));
                }
                else
                {
                    this._dateTitleTextView?.SetVisible(false);
                }

                this._beneficiaryFullNameTextView?.SetText(data.NickName);
                UIHelpers.SetText(this._receiveAmountTextView, data.ProviderName);
                // The amount is formatted with two decimals plus the currency. For example, 50
                // would appear with ".00" after it.
                this._sendAmountTextView?.SetText(CurrencyHelpers.GetFormattedAmountWithDecimalsAndCurrency(
                    data.PaymentAmount,
                    2));
                // Pending payments show the date alone, and other statuses add the "paid on"
                // prefix. For example, "05/03/2024" is shown with no prefix.
                if (data.Status.EqualsCI("PENDING"))
                {
                    // With OutputDateFormat, a payment on 9 November 2023 shows as "09/11/2023".
                    UIHelpers.SetText(this._dateSentTextView,data.PaymentDate.ToString(OutputDateFormat));
                }
                else
                {
                    // The localized prefix and the date are joined directly, so any space between
                    // them has to be part of the localized string.
                    UIHelpers.SetText(this._dateSentTextView, Localization.LocalizationHelpers.GetString("BillPayments_BillPaidOn") + data.PaymentDate.ToString(OutputDateFormat));    
                }
                
            }
        }

        /// <summary>
        /// Nulling these references lets the command and the context be collected while the view
        /// holder is still held by native code.
        /// </summary>
        protected override void Cleanup()
        {
            this._itemSelectedAsyncCommand = null;

            this._beneficiaryFullNameTextView = null;
            this._sendAmountTextView = null;
            this._receiveAmountTextView = null;
            this._dateSentTextView = null;
            this._context = null;

            base.Cleanup();
        }

        protected override void OnItemViewClick()
        {
            if (this.Data is NolRechargeCellViewModel cell)
            {
                // The tap doesn't wait for the command. The cell bound at tap time is passed as
                // its parameter.
                this._itemSelectedAsyncCommand?.ExecuteAsync(cell)
                    .FireAndForgetSafeAsync();
            }
        }

        #region Private variables

        private TextView _statusTextView;
        private LinearLayout _statusLayout;
        /// <summary>
        /// The format uses a two-digit day and month and a four-digit year, in day/month/year
        /// order.
        /// </summary>
        private const string OutputDateFormat = "dd/MM/yyyy";

        private IAsyncCommand<NolRechargeCellViewModel> _itemSelectedAsyncCommand;

        private TextView _beneficiaryFullNameTextView;
        private TextView _sendAmountTextView;
        private TextView _receiveAmountTextView;
        private TextView _dateSentTextView;

        private Context _context;
        private TextView _dateTitleTextView;
        

        #endregion
    }
}
