namespace BelteZo.Models.QuavoZo
{
    /// <summary>
    /// Which video the generic video screen plays.
    /// </summary>
    public enum GenericVideoType
    {
        Onboarding,
        IntroductionVideo,
        Insurance,
        CNsurance,
        DrawOnBoarding,
        LifeInsuranceHelper,
        QuavoZoLifeInsuranceNominee
    }
}
