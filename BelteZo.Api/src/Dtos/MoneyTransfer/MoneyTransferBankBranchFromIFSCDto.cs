/*
 * Describes a bank and one of its branches, with ids, names, codes, two address lines, a logo link
 * and the account number length rule that applies.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;
using BelteZo.Models.MoneyTransfer;
using MoneyTransferBankSearch = BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch;
using System.Collections.Generic;

namespace BelteZo.Api.Dtos.MoneyTransfer
{
    [Preserve(AllMembers = true)]
    public class MoneyTransferBankBranchFromIFSCDto
    {
        public int BankId { get; set; }

        public string BankName { get; set; }

        public string BankCode { get; set; }

        public int BranchId { get; set; }
        
        public string BankBranchName { get; set; }
        
        public string BankBranchCode { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }
        
        public string BankLogoUrl { get; set; }
        /// <summary>
        /// Nullable, so it stays null when the payload has no limit type; the enum is nested in
        /// MoneyTransferBankSearch, reached through the alias above.
        /// </summary>
        public MoneyTransferBankSearch.AccountNumberLengthLimitType? AccountNumberLengthLimitType { get; set; }
        /// <summary>
        /// Bound to the JSON key AccountNumberLengthLimitValues; the values are strings, so callers
        /// must parse them before comparing lengths.
        /// </summary>
        [JsonProperty("AccountNumberLengthLimitValues")]
        public IReadOnlyList<string> AccountNumberLimits { get; set; }
    }
}
