/*
 * Records one salary as a whole-number amount for a month and year.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.SalaryAdvance
{
    public class SalaryDto
    {
        public int Amount { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
    }
}
