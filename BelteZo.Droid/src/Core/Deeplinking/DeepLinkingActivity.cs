/*
 * Receives verified https deep links for a set of feature paths, records the link and any
 * marketing source, then either passes the path to the deep-linking service (signed-in user) or
 * sends the app to the introductive page with the path still stored. It runs on a transparent,
 * portrait activity that does all its work in OnCreate and finishes at once. HandleDeepLink shares
 * state with the rest of the app through NavigationServiceParameters.DeepLink and
 * Globals.MarketingPlatformName. The service and navigation calls are started without being
 * awaited, so Finish runs before they complete.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Modules;
using BelteZo.Core.Services.DeepLinking;
using BelteZo.Droid.Base;
using BelteZo.Models;
using CancellationToken = System.Threading.CancellationToken;
using Uri = Android.Net.Uri;

namespace BelteZo.Droid.Core.Deeplinking
{

    // Each filter claims https VIEW links whose path starts with the given prefix. AutoVerify asks
    // Android to verify the host so links open here without a chooser, and the browsable category
    // lets links from web pages reach the activity. Path prefixes are matched case-sensitively, so
    // the lower-case and mixed-case QuavoZo entries are separate matches.
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "deeplink.example", AutoVerify = true, DataPathPrefix = "/moneytransfer", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "deeplink.example", AutoVerify = true, DataPathPrefix = "/spendpolicies", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "deeplink.example", AutoVerify = true, DataPathPrefix = "/mobilerecharge", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]

    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "deeplink.example",
        AutoVerify = true, DataPathPrefix = "/moneytransfer/c3toc3",
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "deeplink.example",
        AutoVerify = true, DataPathPrefix = "/mobilerecharge/myself",
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]

    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "deeplink.example", AutoVerify = true, DataPathPrefix = "/salaryadvance", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "deeplink.example", AutoVerify = true, DataPathPrefix = "/ewa", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "deeplink.example", AutoVerify = true, DataPathPrefix = "/moneytransfer/referralprogram", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "deeplink.example", AutoVerify = true, DataPathPrefix = "/billpayments", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "deeplink.example", AutoVerify = true, DataPathPrefix = "/billpayments/status", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "deeplink.example", AutoVerify = true, DataPathPrefix = "/hr", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "deeplink.example", AutoVerify = true, DataPathPrefix = "/iloe", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "deeplink.example", AutoVerify = true, DataPathPrefix = "/securityalerts", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "deeplink.example", AutoVerify = true, DataPathPrefix = "/donations", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "deeplink.example", AutoVerify = true, DataPathPrefix = "/nol", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "deeplink.example", AutoVerify = true, DataPathPrefix = "/nol/status", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "deeplink.example", AutoVerify = true, DataPathPrefix = "/quavozo", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "deeplink.example", AutoVerify = true, DataPathPrefix = "/QuavoZo/LifeInsurance", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "deeplink.example", AutoVerify = true, DataPathPrefix = "/QuavoZo/LifeInsuranceOnBoardingVideo", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    [Activity(ScreenOrientation = ScreenOrientation.Portrait,
        Exported = true,
        Theme = "@style/TransparentTheme")]
    public class DeepLinkingActivity : ActivityBase<DeepLinkingViewModel>
    {

        #region Properties

        // Reuses the splash layout; with the transparent theme and the immediate Finish, the user
        // sees little or nothing of this activity.
        protected override int LayoutId => Resource.Layout.Splash_Activity;

        #endregion

        #region Lifecycle

        // The order is fixed: base.OnCreate sets up the view model and view, HandleDeepLink reads
        // the launching Intent and starts navigation, and Finish removes this activity so Back
        // does not return to it.
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            HandleDeepLink();
            Finish();
        }

        #endregion

        #region Private Methods

        private void HandleDeepLink()
        {

            var action = Intent?.Action;
            var uri = Intent?.Data;
            // Cleared before anything else, so a path from an earlier link is never acted on when
            // this intent has no usable path.
            NavigationServiceParameters.DeepLink = string.Empty;
           
            // Without both an action and a URI, only the fallback navigation below runs.
            if (action != null && uri != null)
            {

                // Only the first '=' splits the query, so "a=b=c" gives the name "b=c". The key is
                // not checked: the first parameter's value, up to the next '&', sets the marketing
                // name.
                var parameters = uri?.Query?.Split(new[] { '=' }, 2);
                if (parameters != null && parameters.Length == 2)
                    Globals.MarketingPlatformName = parameters[1].Split('&')[0];

                // The path excludes the host and query: for a link with path /ewa and query
                // src=push, path is "/ewa" and the marketing name is "push".
                var path = uri?.Path ?? string.Empty;

                // The action is compared case-insensitively, and a blank path such as "/"-less or
                // empty data skips the hand-off.
                if (StringsHelpers.EqualsCI(action, Intent.ActionView) && !string.IsNullOrWhiteSpace(path))
                {
                    // Stored even when nobody is signed in, so the path stays in
                    // NavigationServiceParameters while the app goes to the introductive page.
                    NavigationServiceParameters.DeepLink = path;


                    // Only a signed-in user gets the link handled now; the early return skips the
                    // root navigation so the two flows do not both run.
                    if (NavigationServiceParameters.IsUserLoggedIn)
                    {
                        var deepLinkingService = BelteZo.Base.Bootstrap.Container.Current.Resolve<IDeepLinkingService>();
                        // Started without awaiting and with no cancellation, because the activity
                        // finishes right after this method returns.
                        deepLinkingService?.HandleDeepLinkAsync(NavigationServiceParameters.DeepLink, CancellationToken.None);
                        return;
                    }
                    
                }
            }

            // Reached when the intent has no action, URI or path, or when the user is not signed
            // in; the navigation stack is reset to the introductive page as its root.
            var navigationService = BelteZo.Base.Bootstrap.Container.Current.Resolve<INavigationService>();
            navigationService?.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey 
                ,"IntroductivePage", NavigationLink.Root);
        }

        #endregion
    }
}
