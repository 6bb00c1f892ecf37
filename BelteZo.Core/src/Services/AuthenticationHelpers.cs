/*
 * Builds verification headers for calls made before the user is authenticated. The OTP code, phone
 * number or old password comes from navigation parameters, and the header names come from
 * ApiConfigurationManager settings.
 */
#nullable disable
using BelteZo.Api;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Services;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services;
using System.Collections.Generic;
using BelteZo.Core.Helpers;

namespace BelteZo.Core.Services
{
    public static class AuthenticationHelpers
    {
        public static Dictionary<string, string> CreateHeaders(UnauthenticatedHeadersType headersType)
        {
            var headers = new Dictionary<string, string>();
            // Any other header type returns an empty dictionary.
            switch (headersType)
            {
                case UnauthenticatedHeadersType.OTP:
                    AddOtpTypeHeaders(ref headers);
                    break;
                case UnauthenticatedHeadersType.Password:
                    AddPasswordTypeHeaders(ref headers);
                    break;
            }

            return headers;
        }

        /// <summary>
        /// The ref parameter lets a null dictionary be replaced by a new one that the caller then
        /// sees. Existing entries under the same header names are overwritten.
        /// </summary>
        public static void AddOtpTypeHeaders(ref Dictionary<string, string> headers)
        {
            var navService = Container.Current.Resolve<INavigationService>();
            var verificationToken = navService.GetParameter("OtpCode");
            var phoneNumber = navService.GetParameter("PhoneNumber");
            // PhoneNumberHelpers reformats the phone number before it is sent as the token
            // identifier.
            phoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(phoneNumber);

            if (headers == null) headers = new Dictionary<string, string>();
            headers[ApiConfigurationManager.Settings["Headers:Keys:VerificationTokenType"]] = "OTP";
            headers[ApiConfigurationManager.Settings["Headers:Keys:VerificationToken"]] = verificationToken;
            headers[ApiConfigurationManager.Settings["Headers:Keys:VerificationTokenIdentifier"]] = phoneNumber;
        }
        
        public static void AddPasswordTypeHeaders(ref Dictionary<string, string> headers)
        {
            var navService = Container.Current.Resolve<INavigationService>();
            var verificationToken = navService.GetParameter("OldPassword");
            // With no old password stored, nothing is added and a null dictionary stays null. Only
            // the type and token headers are set here, with no identifier header.
            if (!string.IsNullOrWhiteSpace(verificationToken))
            {
                if (headers == null) headers = new Dictionary<string, string>();
                headers[ApiConfigurationManager.Settings["Headers:Keys:VerificationTokenType"]] = "PASSWORD";
                headers[ApiConfigurationManager.Settings["Headers:Keys:VerificationToken"]] = verificationToken;
            }
        }
    }
}
