/*
 * A spending cap as a decimal value over a named period.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.SpendPolicies
{
    public class SpendLimitDto
    {
        public string Period { get; set; }
        public decimal Value { get; set; }
    }
}
