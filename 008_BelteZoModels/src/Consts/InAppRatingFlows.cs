namespace BelteZo.Models.Consts
{
    /// <summary>
    /// The flow that led to the in-app rating screen; Unknown until a flow sets one.
    /// </summary>
    public enum InAppRatingFlows
    {
        Unknown,
        None,
        InAppRating,
        NavigationService,
        MoneyTransfer,
        MtPk,
        C3ToC3,
        BalanceInquiry,
        Transactions,
        ReferMoneyTransferFriend,
        StartActivation,
        BuySPEConsolidated,
        VirtualCards,
        MobileRecharge,
        MobileReload,
        NavigateToMobileRecharge,
        AirtimeAdvance,
        NazaraAdvance,
        SalaryAdvanceFlow,
        Bbps,
        InAppRating_BillPayment
    }
}
