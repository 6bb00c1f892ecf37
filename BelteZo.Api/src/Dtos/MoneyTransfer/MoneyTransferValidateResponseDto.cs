/*
 * Returns the outcome of validating a transfer: success flag, error details, first-transfer flags
 * and two string maps summarising the transfer and the beneficiary.
 */
using System.Collections.Generic;

namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class MoneyTransferValidateResponseDto
    {
        public bool Successful { get; set; }
        public ErrorInformationDto Error { get; set; }
        public bool IsFirstTransfer { get; set; }
        public bool IsFirstTransferForBeneficiary { get; set; }
        public Dictionary<string, string> TransferSummary { get; set; }
        public Dictionary<string, string> BeneficarySummary { get; set; }
    }
}
