/*
 * Lists five navigation styles; Root, as the first member, is the enum's zero and default value,
 * while INavigationService defaults to Simple instead.
 */
namespace BelteZo.Base.ViewServices.Navigation
{
    public enum NavigationLink
    {
        Root,
        Dismiss,
        FullScreenModal,
        Modal,
        Simple
    }
}
