/*
 * One field code and value submitted in PostBeneficiaryRequest.
 */
namespace BelteZo.Models.MoneyTransfer
{
    public class SubmittedField
    {
        public string FieldCode { get; set; }

        public string FieldValue { get; set; }
    }
}
