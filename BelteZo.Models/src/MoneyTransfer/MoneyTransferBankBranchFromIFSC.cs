/*
 * Bank fields followed by branch fields in one flat object, with no logic of its own.
 */
using System.Collections.Generic;
using BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch;

namespace BelteZo.Models.MoneyTransfer
{
    /// <summary>
    /// A bank and one of its branches, found together from an IFSC code.
    /// </summary>
    public class MoneyTransferBankBranchFromIFSC
    {
        /// <summary>
        /// BankId and BranchId are ints, so they are 0 when unset.
        /// </summary>
        public int BankId { get; set; }
        public string BankName { get; set; }
        public string BankCode { get; set; }
        public string BankLogoUrl { get; set; }
        public int BranchId { get; set; }
        public string BranchName { get; set; }
        public string BranchCode { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        /// <summary>
        /// Nullable, so null means no limit type was given.
        /// </summary>
        public AccountNumberLengthLimitType? AccountNumberLengthLimitType { get; set; }
        /// <summary>
        /// The limits are kept as strings; nothing here converts or checks them.
        /// </summary>
        public IReadOnlyList<string> AccountNumberLimits { get; set; }
    }
}
