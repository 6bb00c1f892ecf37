namespace BelteZo.Droid.ViewServices
{
    /// <summary>
    /// What PermissionsService knows of one Android permission: granted, not asked yet (or still
    /// allowed to ask), or denied for good.
    /// </summary>
    public enum AuthorizationStatus
    {
        NotAsked,
        Authorized,
        Denied
    }
}
