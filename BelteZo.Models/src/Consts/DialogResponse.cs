namespace BelteZo.Models.Consts
{
    /// <summary>
    /// How a dialog was closed: the confirming button, i.e. the one given the ok label or the
    /// button that goes on (Ok), the cancelling one given the cancel label or the dismissal
    /// (Cancel), or the dialog could not be shown (Error).
    /// </summary>
    public enum DialogResponse
    {
        Ok,
        Cancel,
        Error
    }
}
