namespace BelteZo.Models.Consts
{
    /// <summary>
    /// The plastic (design) of the user's card.
    /// </summary>
    public enum CardPlasticType
    {
        STANDARD,
        PLATINUM,
        BlackV1,
        PersonalBlack,
        PersonalBlue,
        BusinessBlack,
        OtherCard,
        WarningRed,
        Copper,
        CantoTeal,
        NaviMint
    }
}
