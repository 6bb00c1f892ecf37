/*
 * Distinguishes two subscription item kinds: Subscription and QuavoZo.
 */
namespace BelteZo.Droid.Core.Subscriptions
{
    public enum SubscriptionItemType
    {
        Subscription,
        QuavoZo
    }
}
