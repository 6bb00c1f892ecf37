/*
 * Requests one page of a user's transfer history for a transfer method, by page number and page
 * size.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.MoneyTransfer
{
    [Preserve(AllMembers = true)]
    public class MoneyTransferGetHistoryRequestDto
    {
        public string UserId { get; set; }
        public string TransferMethod { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }
}
