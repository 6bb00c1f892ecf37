/*
 * Turns a beneficiary multimedia DTO into a MoneyTransferMultimedia model by copying its six
 * fields one to one, and maps a null input to null.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MoneyTransfer.Beneficiaries;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Adapters.MoneyTransfer.Beneficiaries
{
    public class MoneyTransferMultimediaAdapter : AdapterBase<MoneyTransferMultimediaDto, MoneyTransferMultimedia>
    {
        public override MoneyTransferMultimedia Adapt(MoneyTransferMultimediaDto dto)
        {
            // A null input yields null rather than an empty model, so callers must handle a
            // missing result.
            if (dto == null)
            {
                return null;
            }

            return new MoneyTransferMultimedia()
            {
                Identifier = dto.Identifier,
                Language = dto.Language,
                NationalityCode = dto.NationalityCode,
                Type = dto.Type,
                ThumbnailUrl = dto.ThumbnailUrl,
                Url = dto.Url,
            };
        }
    }
}
