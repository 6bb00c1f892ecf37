namespace BelteZo.Core.Modules.Start
{
	/// <summary>
	/// Stages of the login video the player reports: started, watched long enough to be skipped,
	/// a call to action tapped, ended, failed, or buffered too long.
	/// </summary>
	public enum VideoEventTypes
	{
		Start,
		MinWatch,
		CallToAction,
		End,
		Error,
		Timeout
	}
}
