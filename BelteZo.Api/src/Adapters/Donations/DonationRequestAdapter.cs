/*
 * Builds the donation request DTO from the app model by copying CampaignId and Amount. The generic
 * arguments list the DTO first, but Adapt maps model to DTO and returns null for a null model.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Donations;
using BelteZoModel = BelteZo.Models.Donations.DonationRequest;

namespace BelteZo.Api.Adapters.Donations;

public class DonationRequestAdapter: AdapterBase<DonationRequestDto, BelteZoModel>
{
    public override DonationRequestDto? Adapt(BelteZoModel? model)
    {
        if (model is null)
        {
            return default;
        }

        return new DonationRequestDto { CampaignId = model.CampaignId, Amount = model.Amount };
    }
}
