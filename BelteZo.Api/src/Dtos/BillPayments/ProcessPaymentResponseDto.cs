/*
 * Carries a processed bill payment's status and day count for ProcessPaymentResponseAdapter.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Api.Dtos.BillPayments
{
    [Preserve(AllMembers = true)]
    public class ProcessPaymentResponseDto
    {
        public string Status { get; set; }
        public int DaysToProcessBill { get; set; }
    }
}
