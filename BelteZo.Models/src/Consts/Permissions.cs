namespace BelteZo.Models.Consts
{
    /// <summary>
    /// Device permissions the app asks for; the platform maps each to its native permission.
    /// </summary>
    public enum Permissions
    {
        Camera,
        WriteStorage,
        Biometric
    }
}
