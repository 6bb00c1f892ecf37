namespace BelteZo.Models
{
    /// <summary>
    /// The biometric the device offers for login; None when it offers neither.
    /// </summary>
    public enum BiometricLoginType
    {
        None,
        Fingerprint,
        Face
    }
}
