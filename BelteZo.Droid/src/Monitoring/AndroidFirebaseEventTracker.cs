/*
 * Sends events and user properties to Firebase Analytics. The analytics instance is fetched for
 * Application.CurrentActivity each time it is used. Event parameter keys are turned into
 * lower-case names with underscores. Every profile value goes through SetUserProperty, where
 * FirebaseUserProperties decides the Firebase name and unmapped keys are dropped. OnUserLogin also
 * sets the Firebase user id from the profile Id.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Firebase.Analytics;
using Java.Lang;
using Java.Util;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Monitoring;

namespace BelteZo.Droid.Monitoring
{
    public class AndroidFirebaseEventTracker : IFirebaseEventTracker
    {
        /// <summary>
        /// This is an expression-bodied property, so every use calls GetInstance again with
        /// whatever activity is current at that moment.
        /// </summary>
        private FirebaseAnalytics _analytics => FirebaseAnalytics.GetInstance(BelteZo.Droid.Application.CurrentActivity);

        public AndroidFirebaseEventTracker()
        {
        }

        /// <summary>
        /// eventData may be null. A null or empty dictionary
        /// logs the event with a null bundle.
        /// </summary>
        public void Log(string @event, IDictionary<string, string> eventData = null)
        {
            Bundle bundle = null;

            if (eventData.Any())
            {
                bundle = new Bundle();
                foreach (var item in eventData)
                {
                    // Spaces become underscores and the key is lower-cased, so "Screen Name"
                    // becomes "screen_name". A null key stays null.
                    bundle.PutString(item.Key?.Replace(" ", "_")?.ToLowerInvariant(), item.Value);
                }
            }

            // When eventData is empty, the bundle stays null and the event is logged without
            // parameters.
            _analytics?.LogEvent(@event, bundle);
        }

        public void OnUserLogin(UserProfile userProfile)
        {
            if (userProfile == null)
            {
                return;
            }

            // The raw profile Id becomes the Firebase user id, separately from the property
            // mapping.
            _analytics?.SetUserId(userProfile.Id);

            SetUserProperty("c3id", userProfile.Id);
            SetUserProperty("email", userProfile.Email);
            SetUserProperty("emirates_id_status", userProfile.EmiratesIdStatus);
            SetUserProperty("name", userProfile.GetFullName());
            SetUserProperty("first_name", userProfile.FirstName);
            SetUserProperty("identity", userProfile.CitizenId);
            // bool.ToString gives "True" or "False", and that is the value Firebase stores.
            SetUserProperty("has_int_mr_trans", userProfile.HasInternationalMobileRechargeTransactions.ToString());
            SetUserProperty("has_local_mr_trans", userProfile.HasLocalMobileRechargeTransactions.ToString());
            SetUserProperty("has_mt_trans", userProfile.HasMoneyTransferTransactions.ToString());
            SetUserProperty("last_name", userProfile.LastName);
            SetUserProperty("nationality", userProfile.Nationality);
            SetUserProperty("phone", userProfile.PhoneNumber);
            SetUserProperty("req_pass_reset", userProfile.RequiresPasswordReset.ToString());
            SetUserProperty("rmt_profile_status", userProfile.RmtProfileStatus);
            SetUserProperty("corporate_name", userProfile.CorporateName);
            SetUserProperty("corporate_id", userProfile.CorporateId);
            SetUserProperty("employee_id", userProfile.EmployeeId);
            // A missing date is stored as an empty string. A present date uses DateTime.ToString's
            // format for the current culture.
            SetUserProperty("date_of_birth", userProfile.DateOfBirth?.ToString() ?? string.Empty);
            SetUserProperty("registration_date", userProfile.RegistrationDate?.ToString() ?? string.Empty);
            SetUserProperty("eid_exp_date", userProfile.EmiratesIdExpiryDate?.ToString() ?? string.Empty);
            SetUserProperty("has_mt_benef", userProfile.HasMoneyTransferBeneficiary.ToString());
            SetUserProperty("passport_status", userProfile.PassportStatus);
            SetUserProperty("is_verified", userProfile.IsVerified.ToString());
            SetUserProperty("app_language", userProfile.DraraRixLanguage);
            SetUserProperty("labour_card_id", userProfile.LabourCardId);
        }

        public void UpdateUserProfile(IDictionary<string, string> profileData)
        {
            if (profileData == null || !profileData.Any())
            {
                return;
            }

            foreach (var item in profileData)
            {
                // Each pair goes through SetUserProperty one at a time, so unmapped keys are
                // skipped individually while the rest are still set.
                UpdateUserProfile(item.Key, item.Value);
            }
        }

        public void UpdateUserProfile(string key, string value)
        {
            SetUserProperty(key, value);
        }

        /// <summary>
        /// Keys use the EvvaDor names and are mapped to Firebase property names. Keys with no
        /// mapping are dropped without any notice.
        /// </summary>
        private void SetUserProperty(string key, string value)
        {
            // An empty or whitespace result from the mapping means the key is not sent to
            // Firebase.
            var firebaseKey = FirebaseUserProperties.MapEvvaDorUserProfileProperty(key);
            if (!string.IsNullOrWhiteSpace(firebaseKey))
            {
                _analytics?.SetUserProperty(firebaseKey, value);
            }
        }
    }
}
