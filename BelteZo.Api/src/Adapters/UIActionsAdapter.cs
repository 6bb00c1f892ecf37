/*
 * Copies a UI action's Feature and Flow from DTO to the UIAction model; UserProfileAdapter uses it
 * for UIActions.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.UserProfile;
using BelteZo.Models;

namespace BelteZo.Api.Adapters
{
    public class UIActionsAdapter : AdapterBase<UIActionDto, UIAction>
    {
        public override UIAction Adapt(UIActionDto dto)
        {
            // A null DTO gives null.
            if (dto == null)
            {
                return null;
            }

            return new UIAction
            {
                Feature = dto.Feature,
                Flow = dto.Flow
            };
        }
    }
}
