/*
 * Describes one video by language code and URL, with a flag marking it as default.
 */
namespace BelteZo.Models;

public class CreatePasswordVideo
{
    public string LanguageCode { get; set; }
    public string Url { get; set; }
    public bool IsDefault { get; set; }
}
