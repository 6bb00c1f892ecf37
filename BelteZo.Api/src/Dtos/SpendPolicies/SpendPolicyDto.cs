/*
 * Pairs an active flag with the spending limit it governs.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.SpendPolicies
{
    public class SpendPolicyDto
    {
        public bool IsActive { get; set; }
        public SpendLimitDto Limit { get; set; }
    }
}
