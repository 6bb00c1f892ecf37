namespace BelteZo.Models.QuavoZo
{
	/// <summary>
	/// Updates a nominee. Its camelCase property names differ from the PascalCase names of the add
	/// request.
	/// </summary>
	public class LifeInsuranceUpdateNomineeRequestQuavoZo
	{
		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string name { get; set; }

		/// <summary>
		/// Gets or sets the country code.
		/// </summary>
		/// <value>The country code.</value>
		public string countryCode { get; set; }

		/// <summary>
		/// Gets or sets the phone number.
		/// </summary>
		/// <value>The phone number.</value>
		public string phoneNumber { get; set; }

		/// <summary>
		/// Gets or sets the type of the relationship.
		/// </summary>
		/// <value>The type of the relationship.</value>
		public int relationshipTypeId { get; set; }
	}
}
