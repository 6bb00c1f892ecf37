/*
 * Plain data holder pairing a user id with that user's money-transfer loyalty details.
 */
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Repository.Users
{
    public class LoyaltyDetailsCache
    {

        #region Public Properties

        public string UserId { get; set; }

        public MoneyTransferLoyaltyDetails LoyaltyDetails { get; set; }

        #endregion
    }
}
