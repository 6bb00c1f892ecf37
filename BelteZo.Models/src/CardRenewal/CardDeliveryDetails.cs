namespace BelteZo.Models.CardRenewal
{
    /// <summary>
    /// Delivery information of a renewed card, with a bottom strip of delivery info.
    /// </summary>
    public class CardDeliveryDetails
    {
        public string IconUrl { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string DeliveryInfoTitle { get; set; }
        public string DeliveryInfoDescription { get; set; }
    }
}
