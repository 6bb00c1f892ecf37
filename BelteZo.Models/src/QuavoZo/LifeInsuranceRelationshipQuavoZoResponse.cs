namespace BelteZo.Models.QuavoZo
{
	/// <summary>
	/// One relationship type, an id and a name.
	/// </summary>
	public class LifeInsuranceRelationshipQuavoZoResponse
	{
		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public int Id { get; set; }

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; set; }
	}
}
