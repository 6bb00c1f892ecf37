namespace BelteZo.Models.Api
{
    /// <summary>
    /// Look of a call to action; Undefined is what an unknown style from the server becomes.
    /// </summary>
    public enum CallToActionStyles
    {
        Undefined,
        Standard
    }
}
