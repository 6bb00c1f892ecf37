/*
 * Bundles the two pieces of expiring-card renewal content, a dashboard info card and the details
 * screen, into one object.
 */
namespace BelteZo.Api.Dtos.CardRenewal
{
    public class ExpiringCardRenewalInfoDto
    {
        public ExpiringCardDashboardInfoCardDto DashboardInfoCard { get; set; }
        public ExpiringCardDetailsScreenDto DetailsScreen { get; set; }
    }

    // Info Card
    public class ExpiringCardDashboardInfoCardDto
    {
        public string IconUrl { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public bool showCTA { get; set; }
        public string CTAText { get; set; }
        /// <summary>
        /// Priority is free text here, not a number or enum.
        /// </summary>
        public string Priority { get; set; }
    }
}
