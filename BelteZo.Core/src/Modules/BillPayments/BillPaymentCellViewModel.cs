/*
 * Wraps one bill payment transaction as a list cell, with a settable flag marking that month's
 * first payment.
 */
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Models.BillPayments;

namespace BelteZo.Core.Modules.BillPayments
{
    public class BillPaymentCellViewModel : CellViewModelBase<BillPaymentTransactions>
    {
        public bool IsFirstPaymentInMonth { get; set; }
    }
}
