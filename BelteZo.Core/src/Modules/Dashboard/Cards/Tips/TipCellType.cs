/*
 * Tip kinds for dashboard cards; values count up from SafeAccount = 0, so None equals 10.
 */
namespace BelteZo.Core.Modules.Dashboard.Cards.Tips
{
    public enum TipCellType
    {
        SafeAccount = 0,
        NoCash,
        UpdatePhoneNumber,
        SecureCard,
        ChangePassword,
        Donate,
        Donated,
        Exchanged,
        NotExchanged,
        Rewarded,
        None //should always be last
    }
}
