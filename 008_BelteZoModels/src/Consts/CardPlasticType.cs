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
        LowerLimitBlack,
        UpperLimitPlatinum,
        WarningRed,
        Copper,
        CantoTeal,
        NaviMint
    }
}
