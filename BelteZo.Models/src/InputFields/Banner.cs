namespace BelteZo.Models.InputFields
{
    /// <summary>
    /// A banner shown inside a field group; DisplayType 1 puts it at the top.
    /// </summary>
    public class Banner
    {
        public string UniqueId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string ContentUrl { get; set; }
        public string ContentType { get; set; }
        public int DisplayType { get; set; }
        public string IconUrl { get; set; }
        public bool IsGwHighlighted { get; set; }
    }
}
