namespace BelteZo.Models
{
    /// <summary>
    /// Mobile operators the app knows by name; Unknown for any other.
    /// </summary>
    public enum MobileOperators
    {
        Unknown,
        Etisalat,
        Du
    }
}
