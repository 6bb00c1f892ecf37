/*
 * Carries one submitted form field as a code and value.
 */
namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class SubmittedFieldDto
    {
        public string FieldCode { get; set; }

        public string FieldValue { get; set; }
    }
}
