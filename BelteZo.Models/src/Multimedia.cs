/*
 * Describes one media item tied to a feature id and name, with an identifier, nationality code,
 * language, media type, thumbnail URL and URL.
 */
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Models;

public class Multimedia
{
    public int FeatureId { get; set; }

    public string FeatureName { get; set; }

    public string Identifier { get; set; }

    public string NationalityCode { get; set; }

    public string Language { get; set; }

    public MultimediaType Type { get; set; }

    public string ThumbnailUrl { get; set; }

    public string Url { get; set; }
}
