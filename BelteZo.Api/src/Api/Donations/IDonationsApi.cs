/*
 * Declares donation calls that list campaigns, fetch donation amounts and post a donation. The
 * post returns PaymentResponseDto from the ILOE DTO namespace.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Donations;
using BelteZo.Api.Dtos.ILOE;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Api.Api.Donations
{
    public interface IDonationsApi
    {
        Task<IReadOnlyList<DonationDto>> GetDonationCampaignsAsync(CancellationToken cancellationToken);

        Task<PaymentResponseDto> PostDonationAsync(DonationRequestDto request, CancellationToken cancellationToken);

        Task<DonationAmountsDto> GetDonationAmounts(CancellationToken cancellationToken);
    }
}
