namespace BelteZo.Models.QuavoZo
{
	/// <summary>
	/// Adds a nominee. The country code and phone number are kept apart.
	/// </summary>
	public class LifeInsuranceAddNomineeRequestQuavoZo
	{
		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the type of the relationship.
		/// </summary>
		/// <value>The type of the relationship.</value>
		public int RelationshipTypeId { get; set; }

		/// <summary>
		/// Gets or sets the country code.
		/// </summary>
		/// <value>The country code.</value>
		public string CountryCode { get; set; }

		/// <summary>
		/// Gets or sets the phone number.
		/// </summary>
		/// <value>The phone number.</value>
		public string PhoneNumber { get; set; }
	}
}
