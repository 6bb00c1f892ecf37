namespace BelteZo.Models.QuickActions
{
    /// <summary>
    /// One quick action on the dashboard: its text, icon, deep link and tag.
    /// </summary>
    public class QuickActionItem
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public string IconUrl { get; set; }
        public string Deeplink { get; set; }
        public string Tag { get; set; }
        public bool IsBusy { get; set; }
    }
}
