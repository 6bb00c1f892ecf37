/*
 * Base class for navigation services. Subclasses supply the three navigation operations, while
 * parameter storage is handed to an injected INavigationParametersService, so parameters set
 * before a navigation can be read by the destination. GoToLoginAsync is a fixed navigation built
 * on the abstract NavigateToAsync.
 */
using System.Threading.Tasks;
using BelteZo.Models;

namespace BelteZo.Base.ViewServices.Navigation
{
    public abstract class NavigationServiceBase : INavigationService
    {
        private readonly INavigationParametersService _navigationParametersService;

        /// <summary>
        /// Pages are named by string keys; the link kind defaults to Simple.
        /// </summary>
        public abstract Task NavigateToAsync(string sourceKey, string destinationKey, NavigationLink navigationLink = NavigationLink.Simple);
        public abstract Task NavigateBackAsync(string destinationKey = null);
        public abstract Task DismissModalAsync(string destinationKey);

        public NavigationServiceBase(INavigationParametersService navigationParametersService)
        {
            _navigationParametersService = navigationParametersService;
        }

        /// <summary>
        /// Each parameter method forwards unchanged, so blank values delete keys and missing keys
        /// read as empty or default, just as in the parameter service.
        /// </summary>
        public void AddParameter(string key, string value)
        {
            _navigationParametersService.AddParameter(key, value);
        }

        public void AddParameter(string key, bool value)
        {
            _navigationParametersService.AddParameter(key, value);
        }

        public void AddParameter(string key, int value)
        {
            _navigationParametersService.AddParameter(key, value);
        }

        public void AddParameter(string key, double value)
        {
            _navigationParametersService.AddParameter(key, value);
        }

        public void AddParameter(string key, float value)
        {
            _navigationParametersService.AddParameter(key, value);
        }

        public void AddParameter(string key, object value)
        {
            _navigationParametersService.AddParameter(key, value);
        }

        public string GetParameter(string key)
        {
            return _navigationParametersService.GetParameter(key);
        }

        public T GetParameter<T>(string key)
        {
            return _navigationParametersService.GetParameter<T>(key);
        }

        public void DeleteParameter(string key)
        {
            _navigationParametersService.DeleteParameter(key);
        }

        public void Clear()
        {
            // Clears stored parameters and the shared static navigation state.
            _navigationParametersService.Clear();
        }

        public async Task GoToLoginAsync()
        {
            // Navigates from the current page key to "IntroductivePage" with the default Simple
            // link.
            await NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, "IntroductivePage");
        }
    }
}
