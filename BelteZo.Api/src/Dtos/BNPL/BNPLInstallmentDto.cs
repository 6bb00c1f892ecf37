/*
 * Pairs a description with an installment amount; with no attributes, the JSON keys follow the
 * property names.
 */
namespace BelteZo.Api.Dtos.BNPL
{
    public class BNPLInstallmentDto
    {
        public string Description { get; set; }

        public TransactionAmountDto Installment { get; set; }
    }
}
