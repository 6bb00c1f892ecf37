/*
 * Moves ILOE payment and subscription data between the app's models and IILOEApi. Reads go from
 * the API through a new adapter into a model, and writes adapt a model into a DTO before sending.
 * The three calls that post a premium payment, a renewal or a pay-now request also switch off the
 * two card cache flags in Globals once the API call has returned, which ties this service to
 * whatever code reads those shared flags. Old and current variants of the installment breakdown
 * and auto-payment calls sit side by side, each with its own API method.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Adapters.ILOE;
using BelteZo.Api.Adapters.ILOE.ILOEOld;
using BelteZo.Api.Api.ILOE;
using BelteZo.Api.Dtos.ILOE;
using BelteZo.Api.Dtos.ILOE.ILOEOld;
using BelteZo.Base.Services.Helpers;
using BelteZo.Models.ILOE;
using BelteZo.Models.ILOE.ILOEOld;
using PaymentResponse = BelteZo.Models.ILOE.PaymentResponse;
using PaymentResponseAdapter = BelteZo.Api.Adapters.ILOE.PaymentResponseAdapter;

namespace BelteZo.Core.Services.ILOE
{
    public class ILOEService : IILOEService
    {
        /// <summary>
        /// Only dependency; set in the constructor and never replaced.
        /// </summary>
        private readonly IILOEApi _iloeApi;

        public ILOEService(IILOEApi iloeApi)
        {
            _iloeApi = iloeApi;
        }

        public async Task<IReadOnlyList<ILOEPaymentOption>> GetILOEPaymentOptionsAsync(CancellationToken cancellationToken)
        {
            // These awaits omit ConfigureAwait(false), so continuations return to the caller's
            // synchronization context when there is one, including the adapting and the Globals
            // writes.
            var options = await _iloeApi.GetILOEPaymentOptionsAsync(cancellationToken);
            var adapter = new ILOEPaymentOptionsAdapter();
            return adapter.Adapt(options);
        }

        public async Task<ILOEOldSubscription> GetILOESubscriptionDetailsAsync(CancellationToken cancellationToken)
        {
            var subscriptionDetails = await _iloeApi.GetILOESubscriptionDetailsAsync(cancellationToken);
            var adapter = new ILOESubscriptionResponseAdapter();
            return adapter.Adapt(subscriptionDetails);
        }

        public async Task PostILOEPremiumPaymentAsync(ILOEPaymentRequest request, CancellationToken cancellationToken)
        {
            var requestDto = new ILOEPaymentRequestAdapter().Adapt(request);
            // Payment and cache reset run in sequence: if this post throws, the flags below are
            // left as they were.
            await _iloeApi.PostILOEPremiumPaymentAsync(requestDto, cancellationToken);
        
            // Both card cache flags are turned off only after a successful payment call, since the
            // card's balance and transactions are affected by the payment.
            Globals.IsCardBalanceCacheEnabled = false;
            Globals.IsCardTransactionsCacheEnabled = false;
        }

        public async Task<ILOEInstallmentsBreakdown> GetILOEInstallmentsBreakdownAsync(CancellationToken cancellationToken)
        {
            var installmentsBreakdown = await _iloeApi.GetILOEInstallmentsBreakdownAsync(cancellationToken);
            var adapter = new ILOEInstallmentsBreakdownAdapter();
            return adapter.Adapt(installmentsBreakdown);
        }

        /// <summary>
        /// Calls the Old breakdown endpoint but returns the same model type through the same
        /// adapter class as the method above.
        /// </summary>
        public async Task<ILOEInstallmentsBreakdown> GetILOEOldInstallmentsBreakdownAsync(CancellationToken cancellationToken)
        {
            var installmentsBreakdown = await _iloeApi.GetILOEOldInstallmentsBreakdownAsync(cancellationToken);
            var adapter = new ILOEInstallmentsBreakdownAdapter();
            return adapter.Adapt(installmentsBreakdown);
        }

        public async Task PutILOEAutoPaymentStatusAsync(ILOEAutoPaymentRequest request, CancellationToken cancellationToken)
        {
            var requestDto = new ILOEAutoPaymentRequestAdapter().Adapt(request);
            await _iloeApi.PutILOEAutoPaymentStatusAsync(requestDto, cancellationToken);
        }

        /// <summary>
        /// The Old auto-payment change uses its own request model, adapter and endpoint, separate
        /// from PutILOEAutoPaymentStatusAsync.
        /// </summary>
        public async Task PutILOEOldAutoPaymentStatusAsync(ILOEOldAutoPaymentRequest request, CancellationToken cancellationToken)
        {
            var requestDto = new ILOEOldAutoPaymentRequestAdapter().Adapt(request);
            await _iloeApi.PutILOEOldAutoPaymentStatusAsync(requestDto, cancellationToken);
        }

        public async Task<ILOESubscriptionDetailsV2> GetILOESubscriptionDetailsV2Async(CancellationToken cancellationToken)
        {
            var subscriptionDetails = await _iloeApi.GetILOESubscriptionDetailsV2Async(cancellationToken);
            var adapter = new ILOESubscriptionDetailsV2Adapter();
            return adapter.Adapt(subscriptionDetails);
        }

        /// <summary>
        /// Renewal sends no request body. The cache flags are cleared before the response is
        /// adapted, so they are already off when the caller sees the result.
        /// </summary>
        public async Task<PaymentResponse> PostILOERenewalRequestAsync(CancellationToken cancellationToken)
        {
            var paymentResponseDto = await _iloeApi.PostILOERenewalRequestAsync(cancellationToken);

            Globals.IsCardBalanceCacheEnabled = false;
            Globals.IsCardTransactionsCacheEnabled = false;

            var paymentResponseAdapter = new PaymentResponseAdapter();
            return paymentResponseAdapter.Adapt(paymentResponseDto);
        }

        public async Task<PaymentResponse> PostILOEPayNowRequestAsync(ILOEPayNowRequest request, CancellationToken cancellationToken)
        {
            // The DTO is built by hand from two fields instead of through an adapter. A null
            // request throws NullReferenceException here, before any network call.
            var payNowRequestDto = new ILOEPayNowRequestDto
            {
                InstallmentNumber = request.InstallmentNumber,
                DueDate = request.DueDate
            };

            var paymentResponseDto = await _iloeApi.PostILOEPayNowRequestAsync(payNowRequestDto, cancellationToken);

            // Same cache reset as the other payment calls; it runs only when the post did not
            // throw.
            Globals.IsCardBalanceCacheEnabled = false;
            Globals.IsCardTransactionsCacheEnabled = false;

            var paymentResponseAdapter = new PaymentResponseAdapter();
            return paymentResponseAdapter.Adapt(paymentResponseDto);
        }
    }
}
