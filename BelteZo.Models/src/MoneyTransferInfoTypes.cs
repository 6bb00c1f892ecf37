namespace BelteZo.Models
{
    /// <summary>
    /// Which money transfer information screen to show; Full is the reset value.
    /// IntlTransferConfirmation is a bank transfer, Local a card-to-card transfer.
    /// </summary>
    public enum MoneyTransferInfoTypes
    {
        Full,
        BenificiaryCheck,
        IntlTransferConfirmation,
        CashPickup,
        Wallet,
        Local
    }
}
