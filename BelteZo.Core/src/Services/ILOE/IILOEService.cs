/*
 * Declares the asynchronous ILOE contract: subscription details in an old shape and a V2 shape,
 * payment options, installment breakdowns, auto-payment status changes, and posting premium
 * payments, renewals and pay-now requests. Every member takes a CancellationToken.
 */
using BelteZo.Models.ILOE;
using BelteZo.Models.ILOE.ILOEOld;

namespace BelteZo.Core.Services.ILOE
{
    public interface IILOEService
    {
        Task<ILOEOldSubscription> GetILOESubscriptionDetailsAsync(CancellationToken cancellationToken);

        Task<IReadOnlyList<ILOEPaymentOption>> GetILOEPaymentOptionsAsync(CancellationToken cancellationToken);

        Task PostILOEPremiumPaymentAsync(ILOEPaymentRequest request, CancellationToken cancellationToken);

        Task<ILOEInstallmentsBreakdown> GetILOEInstallmentsBreakdownAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Returns the same ILOEInstallmentsBreakdown type as GetILOEInstallmentsBreakdownAsync, so
        /// callers can handle both breakdowns with one code path.
        /// </summary>
        Task<ILOEInstallmentsBreakdown> GetILOEOldInstallmentsBreakdownAsync(CancellationToken cancellationToken);

        Task PutILOEAutoPaymentStatusAsync(ILOEAutoPaymentRequest request, CancellationToken cancellationToken);

        Task PutILOEOldAutoPaymentStatusAsync(ILOEOldAutoPaymentRequest request, CancellationToken cancellationToken);

        Task<Api.Dtos.ILOE.ILOESubscriptionDetailsV2> GetILOESubscriptionDetailsV2Async(CancellationToken cancellationToken);

        Task<PaymentResponse> PostILOERenewalRequestAsync(CancellationToken cancellationToken);

        Task<PaymentResponse> PostILOEPayNowRequestAsync(ILOEPayNowRequest request, CancellationToken cancellationToken);
    }
}
