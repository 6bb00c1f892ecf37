/*
 * Lists the preset donation amounts, read from the "donationAmounts" key into TransactionAmounts.
 */
using System.Collections.Generic;
using BelteZo.Api.Dtos;
using Newtonsoft.Json;


namespace BelteZo.Api.Dtos.Donations
{
    public class DonationAmountsDto
    {
        [JsonProperty("donationAmounts")]
        public List<TransactionAmountDto> TransactionAmounts { get; set; }
    }
}
