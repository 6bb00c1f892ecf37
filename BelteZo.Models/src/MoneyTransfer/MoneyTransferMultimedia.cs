/*
 * Describes one media item: identifier, nationality code and language strings, a MultimediaType,
 * and separate thumbnail and main URL strings.
 */
namespace BelteZo.Models.MoneyTransfer
{
    public class MoneyTransferMultimedia
    {
        public string Identifier { get; set; }
        public string NationalityCode { get; set; }
        public string Language { get; set; }
        public MultimediaType Type { get; set; }
        public string ThumbnailUrl { get; set; }
        public string Url { get; set; }
    }
}
