/*
 * Wraps a BillPaymentTransactions item for a list cell, adding a settable IsFirstPaymentInMonth
 * flag.
 */
using BelteZo.Base.ViewModels;
using BelteZo.Models.BillPayments;

namespace BelteZo.Core.Modules.NOL;

public class NolRechargeCellViewModel : CellViewModelBase<BillPaymentTransactions> {

    public bool IsFirstPaymentInMonth { get; set; }
}
