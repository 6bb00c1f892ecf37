namespace BelteZo.Models.Consts
{
    /// <summary>
    /// Where a money transfer flow is headed; None when no flow set it. C3ToC3 is the local
    /// card-to-card (direct) transfer, International the transfer abroad.
    /// </summary>
    public enum MoneyTransferDestination
    {
        None,
        International,
        C3ToC3,
        Pakistan,
        Dashboard
    }
}
