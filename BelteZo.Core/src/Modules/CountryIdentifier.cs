namespace BelteZo.Core.Modules
{
    /// <summary>
    /// What a country list shows beside each name: the dialling code (phone numbers), the
    /// currency (money transfer), or nothing more (bill payments).
    /// </summary>
    public enum CountryIdentifier
    {
        ISD,
        Currency,
        BillPayment
    }
}
