namespace BelteZo.Models.Consts
{
    /// <summary>
    /// The flow that led to the in-app rating screen; Unknown until a flow sets one. The name is
    /// sent to the server as the rated feature.
    /// </summary>
    public enum InAppRatingFlows
    {
        Unknown,
        MoneyTransfer,
        MtPk,
        C3ToC3,
        MobileRecharge,
        NavigateToMobileRecharge,
        VirtualCards,
        SalaryAdvanceFlow,
        AirtimeAdvance,
        InAppRating_BillPayment
    }
}
