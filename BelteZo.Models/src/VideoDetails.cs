/*
 * Has the same three properties as CreatePasswordVideo but is a distinct type, so one cannot be
 * assigned to the other.
 */
namespace BelteZo.Models;

public class VideoDetails
{
    public string LanguageCode { get; set; }
    public string Url { get; set; }
    public bool IsDefault { get; set; }
}
