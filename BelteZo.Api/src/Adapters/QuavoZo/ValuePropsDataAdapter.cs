/*
 * Builds ValuePropsData, the Data part of a QuavoZo value-props response. It copies the type id,
 * active and cancelled flags, prices and next billing, and delegates benefits, four video sets,
 * life-insurance policy details and lucky-draw details to their adapters.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.QuavoZo;
using BelteZo.Models.QuavoZo;

namespace BelteZo.Api.Adapters.QuavoZo
{
    public class ValuePropsDataAdapter : AdapterBase<ValuePropsDataDto, ValuePropsData>
    {
        public override ValuePropsData Adapt(ValuePropsDataDto dto)
        {
            if (dto == null)
                return null;

            // Each video set gets its own new ValuePropsVideoDetailsAdapter. The DTO's
            // CancelationVideos feeds the model's CancellationVideos, while the other members keep
            // their names. PriceVatInclusive is copied from the DTO, not computed from Price.
            return new ValuePropsData
            {
                QuavoZoTypeId = dto.QuavoZoTypeId,
                IsActive= dto.IsActive,
                Price = dto.Price,
                UserHasCanceled=dto.UserHasCanceled,
                NextBilling = dto.NextBilling,
                PriceVatInclusive = dto.PriceVatInclusive,
                Benefits =new ValuePropsBenefitsAdapter().Adapt(dto.Benefits),
                LoginVideos=new ValuePropsVideoDetailsAdapter().Adapt(dto.LoginVideos),
                CancellationVideos=new ValuePropsVideoDetailsAdapter().Adapt(dto.CancelationVideos),
                OnBoardingVideos= new ValuePropsVideoDetailsAdapter().Adapt(dto.OnBoardingVideos),
                LifeInsuranceOnboardingVideos=new ValuePropsVideoDetailsAdapter().Adapt(dto.LifeInsuranceOnboardingVideos),
                LifeInsurancePolicyDetails=new LifeInsurancePolicyDetailsAdapter().Adapt(dto.LifeInsurancePolicyDetails),
                LuckyDrawDetails = new LuckyDrawDetailsAdapter().Adapt(dto.LuckyDrawDetails)
            };
        }
    }
}
