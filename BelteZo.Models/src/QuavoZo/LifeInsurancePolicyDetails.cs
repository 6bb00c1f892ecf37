namespace BelteZo.Models.QuavoZo
{
	/// <summary>
	/// Life policy summary. ClaimAmount is a string.
	/// </summary>
	public class LifeInsurancePolicyDetails
	{
		/// <summary>
		/// Gets or sets the name of the policy holder.
		/// </summary>
		/// <value>The name of the policy holder.</value>
		public string PolicyHolderName { get; set; }

		/// <summary>
		/// Gets or sets the policy number.
		/// </summary>
		/// <value>The policy number.</value>
		public string PolicyNumber { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is active.
		/// </summary>
		/// <value><c>true</c> if this instance is active; otherwise, <c>false</c>.</value>
		public bool IsActive { get; set; }

		/// <summary>
		/// Gets or sets the claim amount.
		/// </summary>
		/// <value>The claim amount.</value>
		public string ClaimAmount { get; set; }

		/// <summary>
		/// Gets or sets the quavozo nominee details.
		/// </summary>
		/// <value>The quavozo nominee details.</value>
		public NomineeDetails NomineeDetails { get; set; }
	}
}
