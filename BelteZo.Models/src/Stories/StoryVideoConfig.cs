/*
 * Configures one story video by its identifier, a next identifier, a URL, an array of player modes
 * and an autoplay flag.
 */
namespace BelteZo.Models.Stories
{
    public class StoryVideoConfig
    {
        public string Identifier { get; set; }
        public string NextIdentifier { get; set; }
        public string Url { get; set; }
        public VideoPlayerModes[] VideoPlayerModes { get; set; }
        public bool IsAutoPlay { get; set; }
    }
}
