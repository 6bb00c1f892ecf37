namespace BelteZo.Models.BillPayments
{
    /// <summary>
    /// The fixed option rows shown above the saved billers (and nol accounts): adding a new one.
    /// </summary>
    public enum BillPaymentsOptionType
    {
        AddNewBiller
    }
}
