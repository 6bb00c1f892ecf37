/*
 * Builds an ExperimentGroup from its DTO by keeping the feature name and converting the group's
 * experiments through ExperimentAdapter. A null group gives null.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos;
using BelteZo.Models.Api;

namespace BelteZo.Api.Adapters
{
    public class ExperimentGroupAdapter : AdapterBase<ExperimentGroupDto, ExperimentGroup>
    {
        public override ExperimentGroup Adapt(ExperimentGroupDto dto)
        {
            if (dto == null)
                return null;
            return new ExperimentGroup
            {
                FeatureName = dto.FeatureName,
                Experiments = new ExperimentAdapter().Adapt(dto?.Experiments)
            };
        }
    }
}
