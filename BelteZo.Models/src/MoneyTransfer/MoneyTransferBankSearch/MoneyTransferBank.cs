/*
 * One bank offered in money transfer bank search, with its logo, popularity and account number
 * rules.
 */
namespace BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch
{
    using System.Collections.Generic;

    using BelteZo.Models.Attributes;

    [Preserve(AllMembers = true)]
    public class MoneyTransferBank
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string LogoUrl { get; set; }

        public bool IsPopular { get; set; }

        /// <summary>
        /// Pairs with the nullable BranchId on MoneyTransferBeneficiaryRequestBankDetails.
        /// </summary>
        public bool RequiresBranch { get; set; }

        /// <summary>
        /// Nullable, so null means no length rule type was given; read it together with
        /// AccountNumberLimits.
        /// </summary>
        public AccountNumberLengthLimitType? AccountNumberLengthLimitType { get; set; }

        public IReadOnlyList<string> AccountNumberLimits { get; set; }
    }
}
