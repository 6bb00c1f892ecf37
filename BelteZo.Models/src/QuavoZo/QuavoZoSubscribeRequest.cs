namespace BelteZo.Models.QuavoZo
{
	/// <summary>
	/// Subscribes to a plan type by id.
	/// </summary>
	public class QuavoZoSubscribeRequest
	{
		/// <summary>
		/// Gets or sets the quavozo type identifier.
		/// </summary>
		/// <value>The quavozo type identifier.</value>
		public int QuavoZoTypeId { get; set; }
	}
}
