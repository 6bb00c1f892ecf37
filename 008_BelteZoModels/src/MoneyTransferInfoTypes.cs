namespace BelteZo.Models
{
    /// <summary>
    /// Which money transfer information screen to show; Full is the reset value.
    /// </summary>
    public enum MoneyTransferInfoTypes
    {
        Full,
        Success,
        SuccessOtp,
        SuccessWalletOtp,
        C3toC3,
        Local,
        CashPickup,
        Wallet,
        IntlTransferConfirmation,
        BenificiaryCheck,
        FailedBeneficiary
    }
}
