/*
 * Asks for a user's transfer history by method, one page at a time. PageNumber and PageSize stay 0
 * unless they are set.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models
{
    [Preserve(AllMembers = true)]
    public class MoneyTransferGetHistoryRequest
    {
        public string UserId { get; set; }
        public string TransferMethod { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }
}
