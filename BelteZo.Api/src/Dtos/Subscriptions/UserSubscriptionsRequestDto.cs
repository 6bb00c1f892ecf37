/*
 * Adds nothing to the base request, so it carries only the inherited fields.
 */
using BelteZo.Api.Base;
using BelteZo.Models.Subscriptions;

namespace BelteZo.Api.Dtos.Subscriptions
{
    public class UserSubscriptionsRequestDto : BaseRequestDto
    {
    }
}
