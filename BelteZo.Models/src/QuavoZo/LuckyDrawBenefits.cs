namespace BelteZo.Models.QuavoZo
{
    /// <summary>
    /// Benefit ids (ValuePropsBenefit.BenefitId) of the lucky draw benefits.
    /// </summary>
    public enum LuckyDrawBenefits
    {
        LuckyDraw = 5
    }
}
