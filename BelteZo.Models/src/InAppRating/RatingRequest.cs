using BelteZo.Models.Attributes;

namespace BelteZo.Models.InAppRating
{
    /// <summary>
    /// Rating submitted from the app. Value follows the button pressed. ShowedStoreRating records
    /// whether the store prompt was presented.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class RatingRequest
    {
        /// <summary>
        /// Gets or sets the name of the feature.
        ///  example => HOME_PAGE
        /// Sent from Mobile
        /// </summary>
        /// <value>The name of the feature.</value>
        public string FeatureName { get; set; }

        /// <summary>
        /// Gets or sets the value.
        ///  if 0 then rating comments should be provided in comments to improve application
        ///  if 1 then we will show app store rating
        /// </summary>
        /// <value>The value.</value>
        public RatingButtonType Value { get; set; }

        /// <summary>
        /// Gets or sets the comments.
        /// Sent from Mobile
        /// </summary>
        /// <value>The comments.</value>
        public string Comments { get; set; }

        /// <summary>
        /// True when the store rating prompt was shown to the user for this submission.
        /// </summary>
        public bool ShowedStoreRating { get; set; }
    }
}
