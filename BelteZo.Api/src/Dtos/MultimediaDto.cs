using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Dtos
{
    /// <summary>
    /// A video or image shown for a feature, chosen by nationality and language.
    /// </summary>
    public class MultimediaDto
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
}
