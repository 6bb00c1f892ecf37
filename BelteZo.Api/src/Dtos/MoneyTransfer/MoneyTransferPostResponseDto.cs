/*
 * Reports whether a transfer submission succeeded, the reason, and the resulting transfer.
 */
namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class MoneyTransferPostResponseDto
    {
        public bool IsSuccessful { get; set; }

        public string Reason { get; set; }

        public MoneyTransferDto MoneyTransferTransaction { get; set; }
    }
}
