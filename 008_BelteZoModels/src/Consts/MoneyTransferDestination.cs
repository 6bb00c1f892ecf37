namespace BelteZo.Models.Consts
{
    /// <summary>
    /// Where a money transfer flow is headed; None when no flow set it.
    /// </summary>
    public enum MoneyTransferDestination
    {
        None,
        MoneyTransfer,
        International,
        InternationalDestination,
        Pakistan,
        UAE,
        Account,
        BankAccount,
        DirectTransfer,
        DIRECT,
        C3ToC3,
        C3Transfer,
        BelteZo,
        OtherCards,
        Other,
        PersonalDetails,
        BeneficiaryDestination,
        Dashboard,
        MMW,
        DraraRix,
        Airport
    }
}
