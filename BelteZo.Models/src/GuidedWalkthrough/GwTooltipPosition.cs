namespace BelteZo.Models.GuidedWalkthrough
{
    /// <summary>
    /// Where a guided walkthrough tooltip sits relative to its anchor.
    /// </summary>
    public enum GwTooltipPosition
    {
        Up
    }
}
