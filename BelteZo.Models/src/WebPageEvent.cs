namespace BelteZo.Models
{
    public class WebPageEvent
    {
        /// <summary>
        /// The prefix includes the colon and both slashes.
        /// </summary>
        public const string DRARARIX_PROTOCOL = "drararix://";
        public WebPageEventTypes EventType { get; set; }

        public string Url { get; set; }

        public string Error { get; set; }
    }
}
