/*
 * Donation operations: list campaigns, post a donation that returns a payment response, and fetch
 * the selectable amounts, each with a cancellation token.
 */
using BelteZo.Models.Donations;
using BelteZo.Models.ILOE;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Services.Donations
{
    public interface IDonationsService
    {
        Task<IReadOnlyList<Donation>> GetDonationCampaignsAsync(CancellationToken cancellationToken);
        Task<PaymentResponse> PostDonationAsync(DonationRequest request, CancellationToken cancellationToken);
        Task<DonationAmountsList> GetDonationAmounts(CancellationToken cancellationToken);

    }
}
