/*
 * Sends the inputs for a smart default: user balance, beneficiary id, loyalty flag and whether the
 * user has made transfers before.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.MoneyTransfer.SmartDefaults
{
    [Preserve(AllMembers = true)]
    public class MoneyTransferSmartDefaultRequestDto
    {
        public decimal UserBalance { get; set; }
        public string BeneficiaryId { get; set; }
        public bool IsLoyalty { get; set; }
        public bool HasMoneyTransferTransactions { get; set; }
    }
}
