namespace BelteZo.Models.Donations
{
	/// <summary>
	/// Donation of an amount to a campaign.
	/// </summary>
	public class DonationRequest
	{
		/// <summary>
		/// Gets or sets the amount.
		/// </summary>
		/// <value>The amount.</value>
		public decimal Amount { get; set; }

		/// <summary>
		/// Gets the campaign identifier.
		/// </summary>
		/// <value>The campaign identifier.</value>
		public int CampaignId { get; set; }
	}
}
