/*
 * Describes one bank as a flat Newtonsoft.Json data shape with no logic, including an optional
 * account-number length rule whose limit values are kept as strings.
 */
using System.Collections.Generic;
using BelteZo.Models.Attributes;
using BelteZo.Models.MoneyTransfer;
using MoneyTransferBankSearch = BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.MoneyTransfer
{
    [Preserve(AllMembers = true)]
    public class MoneyTransferBankDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string LogoUrl { get; set; }

        public bool IsPopular { get; set; }

        public bool RequiresBranch { get; set; }

        /// <summary>
        /// Null means no length rule for the account number; the values come as strings.
        /// </summary>
        public MoneyTransferBankSearch.AccountNumberLengthLimitType? AccountNumberLengthLimitType { get; set; }
        /// <summary>
        /// Newtonsoft reads and writes this list under the key AccountNumberLengthLimitValues
        /// rather than the property name, as the IFSC branch DTO does, so renaming the property
        /// alone leaves the JSON unchanged.
        /// </summary>
        [JsonProperty("AccountNumberLengthLimitValues")]
        public IReadOnlyList<string> AccountNumberLimits { get; set; }
    }
}
