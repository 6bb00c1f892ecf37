namespace BelteZo.Models.BillPayments
{
    /// <summary>
    /// A name and value pair of a bill payment.
    /// </summary>
    public class BillPaymentField
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
