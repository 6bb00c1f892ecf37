namespace BelteZo.Models.EWA
{
	/// <summary>
	/// Which earned wage access video the video screen plays; its name is logged with the video
	/// events.
	/// </summary>
	public enum EWAVideoType
	{
		Default
	}
}
