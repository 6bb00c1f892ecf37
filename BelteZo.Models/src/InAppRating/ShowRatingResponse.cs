namespace BelteZo.Models.InAppRating
{
    /// <summary>
    /// Server decision on rating prompts. The in-app prompt and the store prompt are controlled by
    /// separate flags.
    /// </summary>
    public class ShowRatingResponse
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance can show in applicaiton.
        ///  Mobile should check the response of this flag if true will will show modal to the end user
        /// Geted and Returned from mobile application
        /// </summary>
        /// <value><c>true</c> if this instance can show in app; otherwise, <c>false</c>.</value>
        public bool CanShowInApp { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can show store.
        /// Mobile should check the response of this flag if true will show the app store rating
        /// Geted and Returned from mobile application
        /// </summary>
        /// <value><c>true</c> if this instance can show store; otherwise, <c>false</c>.</value>
        public bool CanShowStore { get; set; }
    }
}
