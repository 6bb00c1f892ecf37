/*
 * Holds one extra beneficiary field as a code and value pair.
 */
namespace BelteZo.Models.MoneyTransfer
{
    public class AdditionalFields
    {
        public string FieldCode { get; set; }
        public string FieldValue { get; set; }
    }
}
