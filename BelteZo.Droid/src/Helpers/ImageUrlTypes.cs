/*
 * Lists image source forms: Base64 data, a URL, or a local URI.
 */
namespace BelteZo.Droid.Helpers
{
    public enum ImageUrlTypes
    {
        Base64,
        Url,
        LocalUri
    }
}
