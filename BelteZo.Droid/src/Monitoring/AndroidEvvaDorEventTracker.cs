/*
 * Forwards analytics events and user profile data to the EvvaDor SDK through one static instance
 * that is set elsewhere. Every EvvaDor call is conditional, so nothing is sent until that instance
 * is set. Events that have parameters are also logged to UXCam. String dictionaries are converted
 * into Java-object maps or JSON objects, dropping blank keys, because the SDKs take those types.
 */
using System.Collections.Generic;
using Com.Evvador.Android.Sdk;
using Java.Lang;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services.Helpers;
using BelteZo.Models.Api;
using Org.Json;
using Xamarin.Essentials;
using Object = Java.Lang.Object;

namespace BelteZo.Droid.Monitoring
{
    public class AndroidEvvaDorEventTracker : IEvvaDorEventTracker
    {
        /// <summary>
        /// This static instance is shared with the messaging service, which uses it to push
        /// notification-viewed events.
        /// </summary>
        public static EvvaDorAPI EvvaDorApiInstance { get; set; }

        public AndroidEvvaDorEventTracker()
        {
        }

        /// <summary>
        /// Events with no parameters, or with parameters that could not be converted, go to
        /// EvvaDor only. UXCam is only sent events that have parameters.
        /// </summary>
        public void Log(string @event, IDictionary<string, string> optionalParams = null)
        {
            if (optionalParams == null || !optionalParams.Any())
            {
                EvvaDorApiInstance?.PushEvent(@event);
                return;
            }

            // Blank keys are removed here. For example, {"": "x", "Plan": "Gold"} becomes {"Plan":
            // "Gold"}.
            var ctParams = ToEvvaDorDictionary(optionalParams);
            if (ctParams == null)
            {
                EvvaDorApiInstance?.PushEvent(@event);
                return;
            }

            EvvaDorApiInstance?.PushEvent(@event, ctParams);

            var uxCamParams = ToUXCamJsonObject(optionalParams);
            // This UXCam call does not depend on EvvaDorApiInstance, so events with parameters
            // reach UXCam even while EvvaDor is unset.
            Com.UXCam.UXCam.LogEvent(@event, uxCamParams);
        }

        public void OnUserLogin(UserProfile userProfile)
        {
            // A null profile sends nothing to EvvaDor.
            if (userProfile == null)
            {
                return;
            }

            // The keys are EvvaDor profile property names. The boolean and date values are
            // converted to Java objects implicitly.
            var profileData = new Dictionary<string, Object>
            {
                {"C3Id", userProfile.Id},
                {"DeviceToken", userProfile.DeviceToken},
                {"Email", userProfile.Email},
                {"EmiratesIdStatus", userProfile.EmiratesIdStatus},
                {"Name", userProfile.GetFullName()},
                {"FirstName", userProfile.FirstName},
                {"Identity", userProfile.CitizenId},
                {"HasInternationalMobileRechargeTransactions", userProfile.HasInternationalMobileRechargeTransactions},
                {"HasLocalMobileRechargeTransactions", userProfile.HasLocalMobileRechargeTransactions},
                {"HasMoneyTransferTransactions", userProfile.HasMoneyTransferTransactions},
                {"LastName", userProfile.LastName},
                {"Nationality", userProfile.Nationality},
                {"Phone", userProfile.PhoneNumber},
                {"RequiresPasswordReset", userProfile.RequiresPasswordReset},
                {"RmtProfileStatus", userProfile.RmtProfileStatus},
                {"CorporateName", userProfile.CorporateName},
                {"CorporateId", userProfile.CorporateId},
                {"EmployeeId", userProfile.EmployeeId},
                {"DateOfBirth", userProfile.DateOfBirth},
                {"RegistrationDate", userProfile.RegistrationDate},
                {"EmiratesIDExpiryDate", userProfile.EmiratesIdExpiryDate},
                {"HasMoneyTransferBeneficiary", userProfile.HasMoneyTransferBeneficiary},
                {"PassportStatus", userProfile.PassportStatus},
                {"IsVerified", userProfile.IsVerified},
                {"DraraRixLanguage", userProfile.DraraRixLanguage},
                {"LabourCardId", userProfile.LabourCardId},
                {"Role", userProfile.Role},
            };

            // The profile is pushed as a login, which identifies the user to EvvaDor, rather than
            // as a plain profile update.
            EvvaDorApiInstance?.OnUserLogin(profileData);
        }

        public void UpdateUserProfile(IDictionary<string, string> profileData)
        {
            // Null or empty input returns before any conversion happens.
            if (profileData == null || !profileData.Any())
            {
                return;
            }

            var map = ToEvvaDorDictionary(profileData);
            if (map != null)
            {
                EvvaDorApiInstance?.PushProfile(map);
            }
        }

        public void UpdateUserProfile(string key, string value)
        {
            if(string.IsNullOrWhiteSpace(key))
            {
                return;
            }

            // A single pair is wrapped into a dictionary so it goes through the same blank-key
            // filtering and push path. A null value is passed along unchanged.
            var profileData = new Dictionary<string, string>() { { key, value } };
            UpdateUserProfile(profileData);
        }

        /// <summary>
        /// Each string value becomes a Java.Lang.Object through its implicit conversion, because
        /// the SDK map takes Java objects.
        /// </summary>
        private static Dictionary<string, Java.Lang.Object> ToEvvaDorDictionary(IDictionary<string, string> @params)
        {
            if (@params == null)
            {
                return null;
            }

            var map = new Dictionary<string, Java.Lang.Object>();
            foreach (var param in @params)
            {
                if (string.IsNullOrWhiteSpace(param.Key))
                {
                    continue;
                }

                // The indexer is used for assignment, but keys from the source dictionary are
                // already unique, so no entry is overwritten.
                map[param.Key] = param.Value;
            }

            return map;
        }

        /// <summary>
        /// Blank keys are skipped in the same way as in ToEvvaDorDictionary, so both services
        /// receive the same set of keys.
        /// </summary>
        private static JSONObject ToUXCamJsonObject(IDictionary<string, string> @params)
        {
            if (@params == null)
            {
                return null;
            }

            var jsonObject = new JSONObject();
            foreach (var param in @params)
            {
                if (string.IsNullOrWhiteSpace(param.Key))
                {
                    continue;
                }

                // Values are stored as JSON strings; no number or boolean typing is kept.
                jsonObject.Put(param.Key, param.Value);
            }

            return jsonObject;
        }
    }
}
