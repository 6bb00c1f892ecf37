namespace BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch
{
    public class MoneyTransferBankBranch
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Address { get; set; }

        /// <summary>
        /// The branch code as the server gives it (e.g. an IFSC code).
        /// </summary>
        public string Code { get; set; }
    }
}
