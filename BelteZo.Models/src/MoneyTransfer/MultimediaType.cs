/*
 * Numbers the four media kinds from 1, so the default value 0 matches no member.
 */
namespace BelteZo.Models.MoneyTransfer
{
    public enum MultimediaType
    {
        Video = 1,
        Audio = 2,
        Text = 3,
        Image = 4
    }
}
