namespace BelteZo.Models.InAppRating
{
    /// <summary>
    /// The rating a user picks on the in-app rating screen; None until one is picked.
    /// </summary>
    public enum RatingButtonType
    {
        None,
        Red,
        Orange,
        Green
    }
}
