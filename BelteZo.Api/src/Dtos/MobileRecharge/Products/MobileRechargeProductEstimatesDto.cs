
/*
 * Cost estimate for one product code: the customer fee, the receive amount and the total send
 * amount, each a TransactionAmountDto.
 */
namespace BelteZo.Api.Dtos.MobileRecharge.Products
{
    public class MobileRechargeProductEstimatesDto
    {
        public string ProductCode
        {
            get; set;
        }

        public TransactionAmountDto CustomerFee
        {
            get; set;
        }

        public TransactionAmountDto ReceiveAmount
        {
            get; set;
        }

        public TransactionAmountDto TotalSendAmount
        {
            get; set;
        }
    }
}
