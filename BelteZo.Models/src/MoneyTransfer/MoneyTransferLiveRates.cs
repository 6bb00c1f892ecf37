/*
 * Holds a live conversion quote between two currencies with every figure kept as a string, so
 * amounts, rate and fee must be parsed before any arithmetic.
 */
namespace BelteZo.Models.MoneyTransfer
{
    using BelteZo.Models.Attributes;

    [Preserve(AllMembers = true)]
    public class MoneyTransferLiveRates
    {
        public string BaseCurrency { get; set; }
        
        public string TargetCurrency { get; set; }
        
        public string FromAmount { get; set; }
        
        public string ConvertedAmount { get; set; }
        
        public string Rate { get; set; }
        
        public string Fee { get; set; }
    }
}
