namespace BelteZo.Api.Dtos.CardRenewal
{
    /// <summary>
    /// How the renewed card will be delivered; the bottom strip holds the delivery note.
    /// </summary>
    public class ExpiringCardDeliveryDetailsDto
    {
        public string IconUrl { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string BottomStripTitle { get; set; }
        public string BottomStripDescription { get; set; }
    }
}
