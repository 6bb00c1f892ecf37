namespace BelteZo.Models
{
    /// <summary>
    /// Events a web view reports about the page it shows.
    /// </summary>
    public enum WebPageEventTypes
    {
        PageStarted,
        PageFinished,
        RedirectToAppFlow,
        PageError
    }
}
