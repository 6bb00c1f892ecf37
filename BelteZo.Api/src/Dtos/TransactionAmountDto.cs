namespace BelteZo.Api.Dtos
{
    /// <summary>
    /// An amount with its currency code; IsPopular marks a suggested amount in amount lists.
    /// </summary>
    public class TransactionAmountDto
    {
        public decimal Amount { get; set; }

        public string Currency { get; set; }

        public bool IsPopular { get; set; }
    }
}
