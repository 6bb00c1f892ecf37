/*
 * Navigation contract that moves between screens named by string keys in a chosen NavigationLink
 * style, goes back, dismisses modals and returns to login. It also declares the same parameter
 * members as INavigationParametersService without inheriting that interface.
 */
using System.Threading.Tasks;

namespace BelteZo.Base.ViewServices.Navigation
{
    public interface INavigationService
    {
        /// <summary>
        /// Omitting navigationLink passes NavigationLink.Simple.
        /// </summary>
        Task NavigateToAsync(string sourceKey, string destinationKey, NavigationLink navigationLink = NavigationLink.Simple);

        /// <summary>
        /// destinationKey defaults to null when the caller names no target screen.
        /// </summary>
        Task NavigateBackAsync(string destinationKey = null);

        Task DismissModalAsync(string destinationKey);

        void AddParameter(string key, string value);

        void AddParameter(string key, bool value);

        void AddParameter(string key, int value);

        void AddParameter(string key, double value);

        void AddParameter(string key, float value);

        void AddParameter(string key, object value);

        string GetParameter(string key);

        T GetParameter<T>(string key);

        void DeleteParameter(string key);

        void Clear();

        Task GoToLoginAsync();
    }
}
