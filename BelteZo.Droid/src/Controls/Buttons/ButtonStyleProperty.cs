namespace BelteZo.Models.Buttons
{
    /// <summary>
    /// One style value of a ButtonWithSpinner that SetStyleProperty overrides. ButtonWithSpinner
    /// applies the gradient, icon, spinner, text, border, corner and font values; for the others
    /// it only restyles with the values it already has.
    /// </summary>
    public enum ButtonStyleProperty
    {
        GradientStartColor,
        GradientEndColor,
        GradientDisabledStartColor,
        GradientDisabledEndColor,
        IconTintColor,
        IconDisabledTintColor,
        SpinnerTintColor,
        TextColor,
        TextDisabledColor,
        BorderThickness,
        DisabledBorderThickness,
        BorderColor,
        DisabledBorderColor,
        CornerRadius,
        DisabledCornerRadius,
        FontSize,
        TextColorResourceId,
        NormalButtonTextColor,
        DisableButtonTextColor,
        NormalButtonBorderColor,
        NormalLineColorResourceId,
        BackgroundColor,
        ButtonBackgroundColor,
        Color,
        PlainSecondary,
        TextAppearance
    }
}
