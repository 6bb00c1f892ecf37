/*
 * Converts an experiment media DTO into its model by copying the resource type and URL, and
 * returns null for a null DTO. ExperimentAdapter uses it for an experiment's media.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos;
using BelteZo.Models;

namespace BelteZo.Api.Adapters
{
    public class ExperimentMultimediaAdapter : AdapterBase<ExperimentMultimediaDto, ExperimentMultimedia>
    {
        public override ExperimentMultimedia Adapt(ExperimentMultimediaDto dto)
        {
            if (dto == null)
                return null;
            return new ExperimentMultimedia
            {
                ResourceType = dto.ResourceType,
                Url = dto.Url
            };
        }
    }
}
