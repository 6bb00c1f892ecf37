namespace BelteZo.Models.Consts
{
    /// <summary>
    /// Outcome shown on the unsubscribe status screen.
    /// </summary>
    public enum QuavoZoStatusNavigationType
    {
        CancellationSuccess,
        CancellationFailedNoPreviousSubscription,
        CancellationFailedSystemError
    }
}
