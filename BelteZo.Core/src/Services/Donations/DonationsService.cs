/*
 * Wraps the donations API, turning each response into a model through an adapter created for that
 * call. The two reads fetch donation amounts and donation campaigns. The post converts the request
 * into a transfer object, sends it, switches off the global card balance and card transaction
 * cache flags, and then adapts the payment response.
 */
using BelteZo.Api.Adapters.Donations;
using BelteZo.Api.Adapters.ILOE;
using BelteZo.Api.Api.Donations;
using BelteZo.Base.Services.Helpers;
using BelteZo.Models.Donations;
using BelteZo.Models.ILOE;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Services.Donations
{
    public class DonationsService : IDonationsService
    {
        private readonly IDonationsApi _donationsApi;

        public DonationsService(IDonationsApi donationsApi)
        {
            _donationsApi = donationsApi;
        }

        public async Task<DonationAmountsList> GetDonationAmounts(CancellationToken cancellationToken)
        {
            var data = await _donationsApi.GetDonationAmounts(cancellationToken).ConfigureAwait(false);
            return new DonationAmountsListAdapter().Adapt(data);
        }

        public async Task<IReadOnlyList<Donation>> GetDonationCampaignsAsync(CancellationToken cancellationToken)
        {
            var data = await _donationsApi.GetDonationCampaignsAsync(cancellationToken).ConfigureAwait(false);
            return new DonationsAdapter().Adapt(data);
        }

        public async Task<PaymentResponse> PostDonationAsync(DonationRequest request, CancellationToken cancellationToken)
        {
            var dto = new DonationRequestAdapter().Adapt(request);
            var result = await _donationsApi.PostDonationAsync(dto, cancellationToken);

            // These lines run only when the post does not throw, so a failed donation leaves both
            // cache flags as they were.
            Globals.IsCardBalanceCacheEnabled = false;
            Globals.IsCardTransactionsCacheEnabled = false;

            return new PaymentResponseAdapter().Adapt(result);
        }
    }
}
