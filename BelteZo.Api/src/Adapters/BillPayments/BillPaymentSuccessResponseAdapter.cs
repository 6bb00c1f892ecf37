/*
 * Builds BillPaymentSuccessResponse from its DTO by copying the tips and handing the video to
 * ILOEVideoAdapter. That adapter is why the ILOE adapters namespace is imported here.
 */
using BelteZo.Api.Adapters.ILOE;
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BillPayments;
using BelteZo.Models.BillPayments;

namespace BelteZo.Api.Adapters.BillPayments
{
    public class BillPaymentSuccessResponseAdapter : AdapterBase<BillPaymentSuccessResponseDto, BillPaymentSuccessResponse>
    {
        public override BillPaymentSuccessResponse Adapt(BillPaymentSuccessResponseDto dto)
        {
            if (dto == null)
                return null;

            return new BillPaymentSuccessResponse
            {
                Tips = dto.Tips,
                Video = new ILOEVideoAdapter().Adapt(dto.Video)
            };
        }
    }
}
