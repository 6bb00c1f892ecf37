/*
 * Paging request for bill payment transactions, giving page number and page size.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models.BillPayments
{
    [Preserve(AllMembers = true)]
    public class BillPaymentsTransactionRequest
    {
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }
}
