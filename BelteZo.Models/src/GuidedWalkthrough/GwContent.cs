namespace BelteZo.Models.GuidedWalkthrough
{
	/// <summary>
	/// One walkthrough step. TooltipIndex orders the steps. AnchorViewIndexes may list several
	/// views to anchor to. The highlight flags are independent of each other, so several areas can
	/// be highlighted at once.
	/// </summary>
	public class GwContent
	{
		/// <summary>
		/// Gets or sets the index of the tooltip.
		/// </summary>
		/// <value>The index of the tooltip.</value>
		public int TooltipIndex { get; set; }

		/// <summary>
		/// Gets or sets the tooltip position.
		/// </summary>
		/// <value>The tooltip position.</value>
		public GwTooltipPosition TooltipPosition { get; set; }

		/// <summary>
		/// Gets or sets the tooltip title.
		/// </summary>
		/// <value>The tooltip title.</value>
		public string TooltipTitle { get; set; }

		/// <summary>
		/// Gets or sets the tooltip description.
		/// </summary>
		/// <value>The tooltip description.</value>
		public string TooltipDescription { get; set; }

		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public string Identifier { get; set; }

		/// <summary>
		/// Gets or sets the anchor view indexes.
		/// </summary>
		/// <value>The anchor view indexes.</value>
		public System.Collections.Generic.List<int> AnchorViewIndexes { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is button highlighted.
		/// </summary>
		/// <value><c>true</c> if this instance is button highlighted; otherwise, <c>false</c>.</value>
		public bool IsButtonHighlighted { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is top banner highlighted.
		/// </summary>
		/// <value><c>true</c> if this instance is top banner highlighted; otherwise, <c>false</c>.</value>
		public bool IsTopBannerHighlighted { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is bottom banner highlighted.
		/// </summary>
		/// <value><c>true</c> if this instance is bottom banner highlighted; otherwise, <c>false</c>.</value>
		public bool IsBottomBannerHighlighted { get; set; }
	}
}
