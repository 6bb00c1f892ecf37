/*
 * Lists the two indicator kinds: Arrow and ArrowHeadPopup.
 */
namespace BelteZo.Droid.Controls.Tooltip.Helpers
{
    public enum IndicatorType
    {
        Arrow,
        ArrowHeadPopup
    }
}
