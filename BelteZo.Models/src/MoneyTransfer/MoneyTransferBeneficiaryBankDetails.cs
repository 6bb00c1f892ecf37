/*
 * A flat data record of a beneficiary's bank, branch and account, holding values only.
 */
namespace BelteZo.Models.MoneyTransfer
{
    /// <summary>
    /// Bank account details of a money transfer beneficiary.
    /// </summary>
    public class MoneyTransferBeneficiaryBankDetails
    {
        public string BankName { get; set; }
        public string BankBranchName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string BankCode { get; set; }
        public string BankBranchCode { get; set; }
        /// <summary>
        /// The account number is a string, so leading zeros are kept.
        /// </summary>
        public string AccountNumber { get; set; }
        /// <summary>
        /// False by default, until some code sets it.
        /// </summary>
        public bool IsBranchSelected { get; set; }
    }
}
