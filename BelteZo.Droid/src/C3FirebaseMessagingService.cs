/*
 * Receives Firebase push messages. The data payload is copied into a Bundle and handed to the
 * EvvaDor SDK, which decides whether the message is one of its own. If it is, the SDK builds the
 * notification and a viewed event is pushed through the tracker's shared instance. Otherwise the
 * message's notification part, if there is one, is shown as a local notification. Any exception in
 * that path is reported to the event tracking manager and is not rethrown.
 */
using System;
using Android.App;
using Android.Content;
using AndroidX.Core.App;
using Com.Evvador.Android.Sdk;
using Firebase.Messaging;
using Java.Util;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Monitoring;

namespace BelteZo.Droid
{
    /// <summary>
    /// It is exported and filtered on MESSAGING_EVENT so that Firebase can deliver incoming
    /// messages to this service.
    /// </summary>
    [Service(Exported = true)]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class C3FirebaseMessagingService : FirebaseMessagingService
    {
        public override void OnMessageReceived(RemoteMessage message)
        {
            // The data payload is copied into a Bundle because the EvvaDor API takes a Bundle. A
            // message with no data gives an empty bundle and falls through to the backend path.
            var messageData = new Android.OS.Bundle();

            if (message?.Data != null)
            {
                foreach (var item in message.Data)
                {
                    messageData.PutString(item.Key, item.Value);
                }
            }

            try
            {
                var notificationInfo = EvvaDorAPI.GetNotificationInfo(messageData);
                // Comparing to true treats a null info object the same as "not from EvvaDor", so
                // that case goes to the backend path.
                if (notificationInfo?.FromEvvaDor == true)
                {
                    EvvaDorAPI.CreateNotification(ApplicationContext, messageData);
                    // The viewed event is only sent if the shared EvvaDor instance has already
                    // been set.
                    AndroidEvvaDorEventTracker.EvvaDorApiInstance?.PushNotificationViewedEvent(messageData);
                }
                else
                {
                    ShowNotificationFromBackend(message?.GetNotification());
                }
            }
            catch (System.Exception ex)
            {
                var eventTrackingManager = Container.Current.Resolve<IEventTrackingManager>();
                // The report runs fire-and-forget, so OnMessageReceived returns without waiting
                // for it.
                eventTrackingManager.ErrorAsync(ex).FireAndForgetSafeAsync();
            }
        }

        private void ShowNotificationFromBackend(RemoteMessage.Notification notification)
        {
            // A data-only message has no notification part, so nothing is shown for it.
            if (notification == null)
            {
                return;
            }

            // On Android 8 and later the notification only appears if a channel with this id
            // exists. Auto-cancel removes it once it is tapped.
            var builder = new NotificationCompat.Builder(this, "DraraRix_Evvador_Notification_ID")
                        .SetContentTitle(notification.Title)
                        .SetContentText(notification.Body)
                        .SetSmallIcon(Resource.Drawable.c3_logo_white)
                        .SetAutoCancel(true);

            var notificationManager = NotificationManagerCompat.From(this);
            // Each notification gets a random id from 0 to int.MaxValue - 1, so a new message does
            // not replace the one before it.
            notificationManager.Notify(new System.Random().Next(int.MaxValue), builder.Build());
        }
    }
}
