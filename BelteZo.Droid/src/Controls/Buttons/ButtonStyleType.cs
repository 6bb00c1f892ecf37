namespace BelteZo.Models.Buttons
{
    /// <summary>
    /// The preset a ButtonWithSpinner is styled from (also read as an integer from the buttonType
    /// XML attribute, 0 being Normal). ButtonWithSpinner has a preset for Normal, Secondary, Link,
    /// SmallNormal, SmallSecondary, Gradient and SmallGradient; every other type gets its default
    /// preset.
    /// </summary>
    public enum ButtonStyleType
    {
        Normal,
        Secondary,
        Link,
        SmallNormal,
        SmallSecondary,
        Gradient,
        SmallGradient,
        Primary,
        PrimaryButton,
        PrimaryOutlined,
        Primary_TrackYourDebt,
        Tertiary1,
        TransparentBorderButton,
        Clear,
        Success,
        Button1Yellow,
        LiftLight80Height48RadiusTwoLinesBlueColorTextSize14
    }
}
