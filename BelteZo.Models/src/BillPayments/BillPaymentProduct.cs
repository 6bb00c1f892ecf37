/*
 * One product a biller offers, with id, name, amount, an enabled flag and a state value; neither
 * of the last two is derived from the other.
 */
using BelteZo.Models.Api;
using BelteZo.Models.Attributes;
using BelteZo.Models.Consts;

namespace BelteZo.Models.BillPayments
{
    [Preserve(AllMembers = true)]
    public class BillPaymentProduct
    {
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public TransactionAmount ProductAmount { get; set; }
        public bool ProductEnabled { get; set; }
        public BillPaymentsAmountState State { get; set; }
    }
}
