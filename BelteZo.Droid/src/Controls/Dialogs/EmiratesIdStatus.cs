namespace BelteZo.Droid.Controls.Dialogs
{
    /// <summary>
    /// The Emirates ID states the user profile reports (by name) that EmiratesIdStatusDialog
    /// explains.
    /// </summary>
    public enum EmiratesIdStatus
    {
        Missing,
        Expired,
        Validating,
        ValidUpdatable
    }
}
