namespace BelteZo.Models.MobileRecharge
{
    /// <summary>
    /// Renewal bundle statuses of an automatic recharge that is no longer active; compared by name
    /// with the server's status text.
    /// </summary>
    public enum MobileRechargeAutoRenewalInactiveCode
    {
        CNLD,
        PDCL
    }
}
