namespace BelteZo.Models.ILOE
{
    /// <summary>
    /// State of an ILOE subscription. INPROGRESS, PENDINGPAYMENT and RETRYING are compared by name with the server's status text.
    /// </summary>
    public enum ILOESubscriptionStatus
    {
        None,
        INPROGRESS,
        PENDINGPAYMENT,
        RETRYING,
        Expired
    }
}
