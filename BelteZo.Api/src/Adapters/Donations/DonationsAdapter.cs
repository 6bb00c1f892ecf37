/*
 * Maps a donation campaign DTO to the donation model, copying the title, campaign id, description,
 * image URL and permit number directly. A null DTO returns null instead of a model.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Donations;
using BelteZoModel = BelteZo.Models.Donations.Donation;

namespace BelteZo.Api.Adapters.Donations;

public class DonationsAdapter: AdapterBase<DonationDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(DonationDto? dto)
    {
        if (dto is null)
        {
            return default;
        }

        return new BelteZoModel
               {
                   Title = dto.Title, CampaignId = dto.CampaignId, Description = dto.Description,
                   ImageUrl = dto.ImageUrl, PermitNumber = dto.PermitNumber
               };
    }
}
