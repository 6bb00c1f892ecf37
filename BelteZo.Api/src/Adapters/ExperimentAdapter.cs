/*
 * Holds two one-way adapters for experiments. ExperimentAdapter copies the id, name, feature and
 * group code. It sends the calls to action through CallToActionAdapter and the media through
 * ExperimentMultimediaAdapter.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos;
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Adapters
{
    public class CallToActionAdapter : AdapterBase<CallToActionDTO, CallToAction>
    {
        public override CallToAction Adapt(CallToActionDTO dto)
        {
            if (dto == null)
                return null;
            // Style arrives as a raw number. Only a value that IsValidEnum accepts is cast to
            // CallToActionStyles, so a number with no matching member becomes Undefined instead of
            // an unnamed enum value.
            return new CallToAction
            {
                DisplayOrder = dto.DisplayOrder,
                StringResourceKey = dto.StringResourceKey,
                DeepLink = dto.DeepLink,
                Style = ModelHelpers.IsValidEnum<CallToActionStyles>(dto.Style) ? (CallToActionStyles)dto.Style : CallToActionStyles.Undefined
            };
        }
    }

    public class ExperimentAdapter : AdapterBase<ExperimentDto, Experiment>
    {
        public override Experiment Adapt(ExperimentDto dto)
        {
            if (dto == null)
                return null;
            // Multimedias is checked for null before its adapter runs, while CallsToAction goes to
            // its adapter as is.
            return new Experiment
            {
                Id = dto.ExperimentId,
                Name = dto.ExperimentName,
                FeatureName = dto.FeatureName,
                GroupCode = dto.GroupCode,
                CallsToAction = new CallToActionAdapter().Adapt(dto?.CallsToAction),
                Multimedias = dto.Multimedias == null ? null : new ExperimentMultimediaAdapter().Adapt(dto.Multimedias)
            };
        }
    }
}
