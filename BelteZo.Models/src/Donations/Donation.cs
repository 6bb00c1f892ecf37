/*
 * A plain data record of one campaign, holding values only.
 */
namespace BelteZo.Models.Donations
{
    /// <summary>
    /// A donation campaign.
    /// </summary>
    public class Donation
    {
        public int CampaignId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string ImageUrl { get; set; }
        /// <summary>
        /// PermitNumber is text, so leading zeros or letters in it are kept.
        /// </summary>
        public string PermitNumber { get; set; }
    }
}
