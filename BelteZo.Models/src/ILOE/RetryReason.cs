namespace BelteZo.Models.ILOE
{
    /// <summary>
    /// Why an ILOE subscription is being retried; compared by name with the server's reason text.
    /// </summary>
    public enum RetryReason
    {
        WORKERNOTFOUND
    }
}
