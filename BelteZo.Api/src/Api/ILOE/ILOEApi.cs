/*
 * Wraps the UnempInsurance endpoints for subscription details, payment options, subscribing,
 * installment breakdowns, auto-payment, renewal and paying an installment. Most calls build on
 * UrlBase. The legacy calls are GetILOESubscriptionDetailsAsync and the two methods with Old in
 * their names; they assemble a v1 URL by hand from the Host environment entry and Module, so they
 * do not read the VersionNumber override of 2. Renewal and pay-now return a PaymentResponseDto,
 * while the subscribe and auto-payment updates return nothing.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos.ILOE;
using BelteZo.Api.Dtos.ILOE.ILOEOld;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Api.Api.ILOE
{
    public class ILOEApi : ApiBase, IILOEApi
    {
        protected internal override string Module => "UnempInsurance";

        /// <summary>
        /// Overridden to 2 for this module, whereas the hand-built legacy URLs below write v1
        /// literally.
        /// </summary>
        protected internal override int VersionNumber => 2;

        public ILOEApi(IApiClient apiClient, ITokenManager tokenManager, ISecureStorage secureStorage, IJsonSerializer jsonSerializer)
            : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {
        }

        public async Task<ILOEOldSubscriptionDto> GetILOESubscriptionDetailsAsync(CancellationToken cancellationToken)
        {
            // Reads the v1 subscription shape into ILOEOldSubscriptionDto. Its v2 counterpart,
            // GetILOESubscriptionDetailsV2Async, uses the same /user/subscription path under
            // UrlBase.
            var url = $"{ApiConfigurationManager.Environment["Host"]}/{Module}/v1/user/subscription";
            return await GetAsync<ILOEOldSubscriptionDto>(url, cancellationToken, true).ConfigureAwait(false);
        }

        public async Task<IReadOnlyList<ILOEPaymentOptionDto>> GetILOEPaymentOptionsAsync(CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/payment/options";
            return await GetAsync<IReadOnlyList<ILOEPaymentOptionDto>>(url, cancellationToken, true).ConfigureAwait(false);
        }

        public async Task PostILOEPremiumPaymentAsync(ILOEPaymentRequestDto request, CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/user/subscribe";
            // Only completion is awaited; no response body is read back from the subscribe call.
            await PostJsonAsync(url, request, null, cancellationToken, authenticate: true).ConfigureAwait(false);
        }

        public async Task<ILOEInstallmentsBreakdownDto> GetILOEInstallmentsBreakdownAsync(CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/user/subscription/installments";
            return await GetAsync<ILOEInstallmentsBreakdownDto>(url, cancellationToken, true).ConfigureAwait(false);
        }

        public async Task PutILOEAutoPaymentStatusAsync(ILOEAutoPaymentRequestDto request, CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/user/subscription";
            // This uses the same /user/subscription path as the v2 details read, but sends a PUT
            // with an auto-payment request body.
            await PutJsonAsync(url, request, null, cancellationToken, authenticate: true).ConfigureAwait(false);
        }

        public async Task PutILOEOldAutoPaymentStatusAsync(ILOEOldAutoPaymentRequestDto request, CancellationToken cancellationToken)
        {
            var url = $"{ApiConfigurationManager.Environment["Host"]}/{Module}/v1/user/subscription";
            // Legacy counterpart of the call above; it takes the old request DTO and targets the
            // hand-built v1 URL.
            await PutJsonAsync(url, request, null, cancellationToken, authenticate: true).ConfigureAwait(false);
        }

        public async Task<ILOESubscriptionDetailsV2Dto> GetILOESubscriptionDetailsV2Async(CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/user/subscription";
            return await GetAsync<ILOESubscriptionDetailsV2Dto>(url, cancellationToken, true).ConfigureAwait(false);
        }

        public async Task<PaymentResponseDto> PostILOERenewalRequestAsync(CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/user/subscription/renew";
            // Renewal posts no request object, passing a null body, and reads a PaymentResponseDto
            // back.
            return await PostJsonAsync<PaymentResponseDto>(url, null, null, cancellationToken, authenticate: true).ConfigureAwait(false);
        }

        public async Task<PaymentResponseDto> PostILOEPayNowRequestAsync(ILOEPayNowRequestDto request, CancellationToken cancellationToken)
        {
            var url = $"{UrlBase}/user/subscription/pay-installment";
            return await PostJsonAsync<PaymentResponseDto>(url, request, null, cancellationToken, authenticate: true).ConfigureAwait(false);
        }

        public async Task<ILOEInstallmentsBreakdownDto> GetILOEOldInstallmentsBreakdownAsync(CancellationToken cancellationToken)
        {
            // This v1 path uses the singular "installment", while the v2 path uses "installments".
            // Both deserialize into ILOEInstallmentsBreakdownDto.
            var url = $"{ApiConfigurationManager.Environment["Host"]}/{Module}/v1/user/subscription/installment";
            return await GetAsync<ILOEInstallmentsBreakdownDto>(url, cancellationToken, true).ConfigureAwait(false);
        }
    }
}
