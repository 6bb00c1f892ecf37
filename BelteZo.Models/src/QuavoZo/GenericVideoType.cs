namespace BelteZo.Models.QuavoZo
{
    /// <summary>
    /// Which video the generic video screen plays. The name is part of the logged event names.
    /// </summary>
    public enum GenericVideoType
    {
        DrawOnBoarding,
        Insurance,
        CNsurance
    }
}
