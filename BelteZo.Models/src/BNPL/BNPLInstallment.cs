/*
 * One installment entry: a description text and the installment amount.
 */
using BelteZo.Models.Api;

namespace BelteZo.Models.BNPL
{
    public class BNPLInstallment
    {
        public string Description { get; set; }
        public TransactionAmount InstallmentAmount { get; set; }
    }
}
