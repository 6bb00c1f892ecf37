namespace BelteZo.Models.Consts
{
    /// <summary>
    /// How a dialog was closed: the confirming button (Ok), the cancelling one or the dismissal
    /// (Cancel), the button that goes on to the next step (Next), or the dialog could not be
    /// shown (Error).
    /// </summary>
    public enum DialogResponse
    {
        Ok,
        Cancel,
        Next,
        Error
    }
}
