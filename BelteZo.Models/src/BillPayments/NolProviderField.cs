namespace BelteZo.Models.BillPayments
{
    /// <summary>
    /// The input a transit-card recharge asks for (the card number), with its provider.
    /// </summary>
    public class NolProviderField
    {
        public int FieldId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string DataType { get; set; }
        public int MinLength { get; set; }
        public int MaxLength { get; set; }
        public bool IsPhoneNumber { get; set; }
        public int CategoryId { get; set; }
        public int ProviderId { get; set; }
        public string ProviderLogoUrl { get; set; }
        public string ProviderName { get; set; }
    }
}
