/*
 * Declares ILOE calls from two groups. One group holds the ILOEOld subscription, installments
 * breakdown and auto-payment endpoints. The other holds the V2 subscription details, payment
 * options, premium payment, renewal and pay-now calls. The old and current auto-payment updates
 * take different request DTOs.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.ILOE;
using BelteZo.Api.Dtos.ILOE.ILOEOld;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Api.Api.ILOE
{
    public interface IILOEApi
    {
        Task<ILOEOldSubscriptionDto> GetILOESubscriptionDetailsAsync(CancellationToken cancellationToken);

        Task<IReadOnlyList<ILOEPaymentOptionDto>> GetILOEPaymentOptionsAsync(CancellationToken cancellationToken);

        Task PostILOEPremiumPaymentAsync(ILOEPaymentRequestDto request, CancellationToken cancellationToken);

        Task<ILOEInstallmentsBreakdownDto> GetILOEInstallmentsBreakdownAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Returns the same ILOEInstallmentsBreakdownDto type as the current breakdown call.
        /// </summary>
        Task<ILOEInstallmentsBreakdownDto> GetILOEOldInstallmentsBreakdownAsync(CancellationToken cancellationToken);

        Task PutILOEAutoPaymentStatusAsync(ILOEAutoPaymentRequestDto request, CancellationToken cancellationToken);

        Task PutILOEOldAutoPaymentStatusAsync(ILOEOldAutoPaymentRequestDto request, CancellationToken cancellationToken);

        Task<ILOESubscriptionDetailsV2Dto> GetILOESubscriptionDetailsV2Async(CancellationToken cancellationToken);

        /// <summary>
        /// Renewal takes no request body. Renewal and pay-now both return PaymentResponseDto, while
        /// PostILOEPremiumPaymentAsync returns no result.
        /// </summary>
        Task<PaymentResponseDto> PostILOERenewalRequestAsync(CancellationToken cancellationToken);

        Task<PaymentResponseDto> PostILOEPayNowRequestAsync(ILOEPayNowRequestDto request, CancellationToken cancellationToken);
    }
}
