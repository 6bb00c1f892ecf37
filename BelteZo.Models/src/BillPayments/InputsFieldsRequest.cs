namespace BelteZo.Models.BillPayments
{
    /// <summary>
    /// One value the user entered for a biller field, keyed by FieldId.
    /// </summary>
    public class InputsFieldsRequest
    {
        public int FieldId { get; set; }
        public string FieldValue { get; set; }
    }
}
