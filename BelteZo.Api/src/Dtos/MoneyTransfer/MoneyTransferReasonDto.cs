/*
 * Pairs a numeric id with the text of a transfer reason.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class MoneyTransferReasonDto
    {
        public int Id { get; set; }
        public string Reason { get; set; }
    }
}
