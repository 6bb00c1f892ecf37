namespace BelteZo.Models.InputFields
{
    /// <summary>
    /// A way to go on from a field group; NextFieldGroupId is null when it leaves the form.
    /// </summary>
    public class NavigationField
    {
        public string UniqueId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string IconUrl { get; set; }
        public int? NextFieldGroupId { get; set; }
        public string NavigationKey { get; set; }
        public string FieldType { get; set; }
        public bool IsGwHighlighted { get; set; }
    }
}
