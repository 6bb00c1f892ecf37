/*
 * Maps a subscription code to its drawable resource id, returning 0 for any other code.
 */
namespace BelteZo.Droid.Helpers
{
    public static class SubscriptionHelpers
    {
        public static int GetIconFromCode(string subscriptionCode)
        {
            // Matching is exact and case-sensitive, and a null code falls to default and also
            // yields 0.
            switch (subscriptionCode)
            {
                case "BE":
                    return Resource.Drawable.subscription_benefits;
                case "S":
                    return Resource.Drawable.subscription_savings;
                case "T":
                    return Resource.Drawable.subscription_travel;
                default:
                    return 0;
            }   
        }
    }
}
