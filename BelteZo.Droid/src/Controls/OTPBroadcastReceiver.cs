/*
 * Receives SMS Retriever broadcasts and pulls a six-digit code out of matching messages for a
 * listener, logging tracking events along the way. Only a successful status whose message contains
 * both keywords is handled. The parameterless constructor leaves the listener and tracking manager
 * null, so a receiver built that way reads messages without reporting anything.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Gms.Common.Apis;
using Android.Gms.Auth.Api.Phone;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Services.Helpers;
using Xamarin.Essentials;

namespace BelteZo.Droid.Controls
{
    [BroadcastReceiver(Enabled = true, Exported = true)]
    [IntentFilter(new string[] { SmsRetriever.SmsRetrievedAction })]
    public class OTPBroadcastReceiver : BroadcastReceiver
    {
        #region Members

        private static readonly string[] _keywords = new string[] { "RENMETIX", "OTP" };

        private readonly IOTPBroadcastReceiverListener _listener;
        private readonly IEventTrackingManager _eventTrackingManager;

        #endregion

        #region Constructor(s)

        public OTPBroadcastReceiver() {
        }

        public OTPBroadcastReceiver(IOTPBroadcastReceiverListener listener, IEventTrackingManager eventTrackingManager)
        {
            _listener = listener;
            _eventTrackingManager = eventTrackingManager;
        }

        #endregion

        #region BroadcastReceiver

        public override void OnReceive(Context context, Intent intent)
        {
            try
            {
                if (intent.Action != SmsRetriever.SmsRetrievedAction) return;

                var bundle = intent.Extras;

                if (bundle == null) return;

                // Any exception here or further down, such as an extra of an unexpected type, is
                // caught and passed to the tracking manager.
                var status = (Statuses)bundle.Get(SmsRetriever.ExtraStatus);

                switch (status.StatusCode)
                {
                    case CommonStatusCodes.Success:
                        var message = (string)bundle.Get(SmsRetriever.ExtraSmsMessage);

                        if (!string.IsNullOrWhiteSpace(message))
                        {
                            // Both keywords must appear, compared without regard to case.
                            bool hasCBrand = message.ContainsCI(_keywords[0]);
                            bool hasOTP = message.ContainsCI(_keywords[1]);

                            if (hasCBrand && hasOTP)
                            {
                                var receivedEventProperties = new Dictionary<string, string> { { "Device OS", DevicePlatform.Android.ToString() } };
                                _eventTrackingManager?.Log("otp_received", receivedEventProperties);

                                var code = string.Empty;
                                var validCode = false;
                                // The code is taken as the six characters starting seven before
                                // the word, meaning the digits plus one separator. Example: in
                                // "Your code 123456 Protect" the word sits at 17, so the substring
                                // starts at 10 and yields 123456.
                                var protectIndex = message.IndexOf("Protect", StringComparison.OrdinalIgnoreCase);
                                // A match at index 0 is skipped, and the code is forwarded only
                                // when IsNumeric accepts it.
                                if (protectIndex > 0)
                                {
                                    code = message.Substring(protectIndex - 7, 6);
                                    validCode = code.IsNumeric();
                                    if (validCode)
                                        _listener?.OnSMSRead(code);
                                }

                                // Logged whether or not a code was found, recording validity and
                                // outcome.
                                var autoReadEventProperties = new Dictionary<string, string> {
                                    { "Is OTP Valid", validCode.ToString() },
                                    { "Device OS", DevicePlatform.Android.ToString() },
                                    { "Status", validCode ? "success" : "fail" }
                                };
                                _eventTrackingManager?.Log("otp_autoread", autoReadEventProperties);
                            }
                        }

                        break;
                    // Timeouts need no action.
                    case CommonStatusCodes.Timeout:
                        break;
                }
            }
            catch (Exception e)
            {
                _eventTrackingManager?.ErrorAsync(e);
            } 
        }

        #endregion
    }
}
