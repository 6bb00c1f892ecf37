/*
 * Video player modes, each with a Description matching its name. CanClose is 0.
 */
using System.ComponentModel;

namespace BelteZo.Models.Stories
{
	public enum VideoPlayerModes
	{
		[Description("CanClose")]
		CanClose,
		[Description("ShowCTA")]
		ShowCTA,
		[Description("CloseInEnd")]
		CloseInEnd,
	}
}
