namespace BelteZo.Models.ILOE
{
    /// <summary>
    /// Priority of an ILOE policy status or tag; compared by name with the server's priority text.
    /// </summary>
    public enum ILOEPolicyStatusPriority
    {
        High,
        Medium,
        Low
    }
}
