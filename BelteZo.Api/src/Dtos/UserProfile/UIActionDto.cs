namespace BelteZo.Api.Dtos.UserProfile
{
    /// <summary>
    /// A screen flow the server asks the app to run for a feature.
    /// </summary>
    public class UIActionDto
    {
        public string Feature { get; set; }

        public string Flow { get; set; }
    }
}
