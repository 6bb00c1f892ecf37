/*
 * Per-language audio links for the new password screen, plus an integer tooltip interval.
 */
namespace BelteZo.Models.Password
{
    public class NewPasswordAudio
    {
        public string LangCode { get; set; }
        public string EnterPasswordAudioUrl { get; set; }
        public string HelpVideoAudioUrl { get; set; }
        public int ToolTipInterval { get; set; }
    }
}
