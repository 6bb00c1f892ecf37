using System;

namespace BelteZo.Models.Configurations
{
    /// <summary>
    /// A bottom navigation entry. It uses separate icons for the selected and deselected states.
    /// Index sets the entry's order.
    /// </summary>
    public class MainMenuItem
    {
        /// <summary>
        /// Gets or sets the icon urlselected.
        /// </summary>
        /// <value>The icon urlselected.</value>
        public string IconUrlSelected { get; set; }

        /// <summary>
        /// Gets or sets the icon URL deselected.
        /// </summary>
        /// <value>The icon URL deselected.</value>
        public string IconUrlDeselected { get; set; }

        /// <summary>
        /// Gets or sets the deeplink.
        /// </summary>
        /// <value>The deeplink.</value>
        public string Deeplink { get; set; }

        /// <summary>
        /// Gets or sets the name of the product.
        /// </summary>
        /// <value>The name of the product.</value>
        public string ProductName { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title { get; set; }
        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        /// <value>The index.</value>
        public int Index { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
        public bool IsSelected { get; set; }
    }
}
