/*
 * Holds a beneficiary multimedia item's fields as received, which MoneyTransferMultimediaAdapter
 * reads.
 */
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Dtos.MoneyTransfer.Beneficiaries
{
    public class MoneyTransferMultimediaDto
    {
        public string Identifier { get; set; }
        public string NationalityCode { get; set; }        
        public string Language { get; set; }
        /// <summary>
        /// Uses the model's MultimediaType enum directly, so the adapter copies it with no
        /// conversion.
        /// </summary>
        public MultimediaType Type { get; set; }
        public string ThumbnailUrl { get; set; }
        public string Url { get; set; }
    }
}
